/*
 * Two field-less messages under protocol.Kind, differing only in msgid: player_get_1yuan uses 67
 * and player_get_1yuanpack uses 75.
 */
using ZalviTix;

namespace ZalviTix
{
public class player_get_1yuan : IMessage
{
    public player_get_1yuan()
	{
        protokind = (ushort)protocol.Kind; 
		msgid = 67;
	}

}
public class player_get_1yuanpack : IMessage
{
    public player_get_1yuanpack()
	{
        protokind = (ushort)protocol.Kind; 
		msgid = 75;
	}

}
}
