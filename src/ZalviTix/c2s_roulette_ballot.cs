/*
 * Field-less message, id 50 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_roulette_ballot : IMessage
{
    public c2s_roulette_ballot()
    {
        protokind = (ushort)protocol.Kind;
        msgid = 50;
    }
}
}
