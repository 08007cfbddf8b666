/*
 * Message id 57 under protocol.Kind whose sole payload is levelID, an int.
 */
using ZalviTix;

namespace ZalviTix
{
    public class c2s_enter_cpylevel : IMessage
    {
        public c2s_enter_cpylevel()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 57;
        }
        public int levelID;
    }
}
