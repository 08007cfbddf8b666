/*
 * Message id 63 under protocol.Kind whose sole payload is an int level.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_get_online : IMessage
{
	public c2s_get_online(){
    protokind = (ushort)protocol.Kind;
		msgid = 63;
	}
	public int level;
}
}
