/*
 * Field-less message, id 79 under protocol.Kind; constructing it sets everything it holds.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_Get_daily_charge : IMessage
{
    public c2s_Get_daily_charge()
    {
        protokind = (ushort)protocol.Kind;
        msgid = 79;
    }	
}
}
