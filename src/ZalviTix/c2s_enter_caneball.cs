/*
 * Message id 42 under protocol.Kind carrying userid and ballid, while id 44 carries ballid alone.
 */
using ZalviTix;

namespace ZalviTix
{
    //玩家进入触发甘蔗球的区域
    public class c2s_enter_caneball : IMessage
    {
        public c2s_enter_caneball()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 42;
        }

        public int userid;
        public int ballid;
    }
}
