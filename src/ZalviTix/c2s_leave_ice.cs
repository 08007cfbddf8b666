/*
 * Message id 35 carrying userid and iceid, matching the fields of c2s_enter_ice, id 34.
 */
using ZalviTix;

namespace ZalviTix
{
    //玩家离开触发陷阱的区域
    public class c2s_leave_ice : IMessage
    {
        public c2s_leave_ice()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 35;
        }

        public int userid;
        public int iceid;
    }
}
