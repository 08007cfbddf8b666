/*
 * Message id 43 under protocol.Kind whose only payload is an int userid.
 */
using ZalviTix;

namespace ZalviTix
{
    //玩家进入泡泡区域
    public class c2s_enter_bubble : IMessage
    {
        public c2s_enter_bubble()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 43;
        }

        public int userid;
    }
}
