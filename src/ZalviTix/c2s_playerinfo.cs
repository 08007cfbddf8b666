/*
 * Message id 16 under protocol.Kind whose sole payload is userid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_playerinfo: IMessage
{
	public c2s_playerinfo(){
	        protokind = (ushort)protocol.Kind;
		msgid = 16;
	}	
	public int userid;	
}
}
