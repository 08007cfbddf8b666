/*
 * Message id 60 under protocol.Kind whose sole payload is an int sec.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_get_online_reward : IMessage
{
	public c2s_get_online_reward(){
    protokind = (ushort)protocol.Kind;
		msgid = 60;
	}	
	public int sec;
}
}
