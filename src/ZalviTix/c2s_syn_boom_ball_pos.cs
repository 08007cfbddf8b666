/*
 * Message id 33 under protocol.Kind carrying type, id and userid ints plus float x and z
 * coordinates.
 */
using ZalviTix;

namespace ZalviTix
{
    //同步自己放置的炸弹信息：玩家是否释放，位置信息
    public class c2s_syn_boom_ball_pos : IMessage
    {
        public c2s_syn_boom_ball_pos()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 33;
        }

        public int type;
        public int id;
        public int userid;
        public float x;
        public float z;
    }
}
