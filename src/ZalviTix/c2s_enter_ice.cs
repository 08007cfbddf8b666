/*
 * Message id 34 carrying userid and iceid, while c2s_leave_ice, id 35, carries the same two
 * fields.
 */
using ZalviTix;

namespace ZalviTix
{
    //玩家进入触发陷阱的区域
    public class c2s_enter_ice : IMessage
    {
        public c2s_enter_ice()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 34;
        }

        public int userid;
        public int iceid;
    }
}
