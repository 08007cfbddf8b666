/*
 * Message id 56 under protocol.Kind carrying three car ids in the separate int fields car1, car2
 * and car3.
 */
using ZalviTix;

namespace ZalviTix
{
    public class c2s_cpylevel_cars : IMessage
    {
        public c2s_cpylevel_cars()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 56;
        }
        public int car1;
        public int car2;
        public int car3;
    }
}
