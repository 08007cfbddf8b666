/*
 * Message id 61 under protocol.Kind whose sole payload is an int level.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_get_level_reward : IMessage
{
	public c2s_get_level_reward(){
    protokind = (ushort)protocol.Kind;
		msgid = 61;
	}	
	public int level;
}
}
