/*
 * Message id 27 under protocol.Kind whose sole payload is userid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_invitefriend : IMessage
{
	public c2s_invitefriend(){
	        protokind = (ushort)protocol.Kind;
		msgid = 27;
	}	
    public int userid;
}
}
