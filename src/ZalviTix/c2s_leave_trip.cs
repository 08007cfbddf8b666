/*
 * Message id 39 with a lone userid, mirroring c2s_enter_trip, id 38.
 */
using ZalviTix;

namespace ZalviTix
{
    //玩家离开触发陷阱的区域
    public class c2s_leave_trip : IMessage
    {
        public c2s_leave_trip()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 39;
        }

        public int userid;
    }
}
