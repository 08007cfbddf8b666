/*
 * Message id 14 under protocol.Kind whose sole payload is an int id.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_syn_receiveachi : IMessage
{
	public c2s_syn_receiveachi(){
	        protokind = (ushort)protocol.Kind;
		msgid = 14;
	}	
	
	public int id;
}
}
