/*
 * Message id 4 under protocol.Kind, carrying userid and gemstoneid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_eatgemstone : IMessage
{
	public c2s_eatgemstone(){
	        protokind = (ushort)protocol.Kind;
		msgid = 4;
	}	
	public int userid;
	public int gemstoneid;
}
}
