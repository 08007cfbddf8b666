/*
 * Message id 120 under protocol.Kind, carrying bombid and userid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_timebomb_attach : IMessage
{
	public c2s_timebomb_attach(){
	        protokind = (ushort)protocol.Kind;
		msgid = 120;
	}
	public int bombid;
    public int userid;
}
}
