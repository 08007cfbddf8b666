/*
 * Message id 40 under protocol.Kind whose only payload is an int userid.
 */
using ZalviTix;

namespace ZalviTix
{
    //玩家进入触发旋风陷阱的区域
    public class c2s_enter_cyclone : IMessage
    {
        public c2s_enter_cyclone()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 40;
        }

        public int userid;
    }
}
