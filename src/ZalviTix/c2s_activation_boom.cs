/*
 * Message id 41 under protocol.Kind whose only payload is the int id field.
 */
using ZalviTix;

namespace ZalviTix
{
    //玩家触碰到被激活炸弹的区域
    public class c2s_activation_boom : IMessage
    {
        public c2s_activation_boom()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 41;
        }

        public int id;
    }
}
