/*
 * Message id 74 under protocol.Kind whose sole payload is an int level.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_get_grow_found :IMessage
{
	public c2s_get_grow_found()
	{
        protokind = (ushort)protocol.Kind; 
		msgid = 74;
	}
	public int level;
}
}
