/*
 * Message id 8 under protocol.Kind whose sole payload is an int id.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_changehead : IMessage
{
	public c2s_changehead(){
	        protokind = (ushort)protocol.Kind;
		msgid = 8;
	}	
	public int id;
}
}
