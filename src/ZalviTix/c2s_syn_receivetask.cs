/*
 * Message id 18 under protocol.Kind whose sole payload is an int id.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_syn_receivetask : IMessage
{
	public c2s_syn_receivetask(){
	        protokind = (ushort)protocol.Kind;
		msgid = 18;
	}	
	
	public int id;
}
}
