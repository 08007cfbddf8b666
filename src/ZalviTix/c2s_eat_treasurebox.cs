/*
 * Message id 111 under protocol.Kind, carrying userid and an int id.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_eat_treasurebox : IMessage
{
	public c2s_eat_treasurebox(){
	        protokind = (ushort)protocol.Kind;
		msgid = 111;
	}	
	public int userid;
	public int id;
}
}
