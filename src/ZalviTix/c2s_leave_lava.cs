/*
 * Message id 37 with a lone userid, mirroring c2s_enter_lava, id 36.
 */
using ZalviTix;

namespace ZalviTix
{
    public class c2s_leave_lava : IMessage
    {
        public c2s_leave_lava()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 37;
        }

        public int userid;
    }
}
