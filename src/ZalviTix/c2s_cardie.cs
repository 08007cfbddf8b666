/*
 * Message id 109 under protocol.Kind, carrying userid and attackerid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_cardie : IMessage
{
	public c2s_cardie(){
	        protokind = (ushort)protocol.Kind;
		msgid = 109;
	}	
	public int userid;
	public int attackerid;
}
}
