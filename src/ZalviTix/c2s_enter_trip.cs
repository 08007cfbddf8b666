/*
 * Message id 38 with a lone userid, while c2s_leave_trip, id 39, has the same shape.
 */
using ZalviTix;

namespace ZalviTix
{
    //玩家进入触发陷阱的区域
    public class c2s_enter_trip : IMessage
    {
        public c2s_enter_trip()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 38;
        }

        public int userid;
    }
}
