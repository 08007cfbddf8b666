/*
 * Field-less message, id 51 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
    public class c2s_get_roulette_info : IMessage
    {
        public c2s_get_roulette_info()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 51;
        }
    }
}
