/*
 * Message id 36 with a lone userid, while c2s_leave_lava, id 37, has the same field.
 */
using ZalviTix;

namespace ZalviTix
{
    public class c2s_enter_lava : IMessage
    {
        public c2s_enter_lava()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 36;
        }

        public int userid;
    }
}
