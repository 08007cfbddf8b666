/*
 * Message id 44 under protocol.Kind whose only payload is the int ballid field.
 */
using ZalviTix;

namespace ZalviTix
{
    //玩家激活甘蔗球
    public class c2s_active_caneball : IMessage
    {
        public c2s_active_caneball()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 44;
        }

        public int ballid;
    }
}
