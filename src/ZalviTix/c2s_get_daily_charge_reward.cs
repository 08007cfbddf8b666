/*
 * Message id 76 under protocol.Kind whose sole payload is an int id.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_get_daily_charge_reward : IMessage
{
    public c2s_get_daily_charge_reward()
    {
        protokind = (ushort)protocol.Kind;
        msgid = 76;
    }	
    public int id;
}
}
