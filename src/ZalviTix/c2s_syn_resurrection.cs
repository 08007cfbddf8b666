/*
 * Message id 9 under protocol.Kind whose sole payload is an int type.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_syn_resurrection : IMessage
{
	public c2s_syn_resurrection(){
	        protokind = (ushort)protocol.Kind;
		msgid = 9;
	}	
	
	public int type;
}
}
