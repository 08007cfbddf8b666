/*
 * Message id 1 under protocol.Kind whose sole payload is an int userid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_real_login : IMessage
{
	public c2s_real_login(){
	        protokind = (ushort)protocol.Kind;
		msgid = 1;
	}
	public int userid;
}
}
