/*
 * Message id 58 under protocol.Kind, carrying chapterid and starIndex.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_get_star_prize : IMessage
{
	public c2s_get_star_prize(){
    protokind = (ushort)protocol.Kind;
		msgid = 58;
	}	
	public int chapterid;
	public int starIndex;
}
}
