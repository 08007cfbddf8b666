/*
 * Message id 29 under protocol.Kind whose sole payload is the int slot.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_changeroompos : IMessage
{
	public c2s_changeroompos(){
	        protokind = (ushort)protocol.Kind;
		msgid = 29;
	}	
	public int slot;		
}
}
