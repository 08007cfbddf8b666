/*
 * Message id 108 under protocol.Kind whose sole payload is an int id.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_collisiondestruction : IMessage
{
	public c2s_collisiondestruction(){
	        protokind = (ushort)protocol.Kind;
		msgid = 108;
	}	
	public int id;
}
}
