/*
 * Message id 23 under protocol.Kind, carrying option and userid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_friend_option: IMessage
{
	public c2s_friend_option(){
	        protokind = (ushort)protocol.Kind;
		msgid = 23;
	}	
    public int option;
    public int userid;
}
}
