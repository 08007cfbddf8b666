/*
 * Message id 55 under protocol.Kind whose sole payload is chapterID, an int.
 */
using ZalviTix;

namespace ZalviTix
{
    public class c2s_chapter_info : IMessage
    {
        public c2s_chapter_info()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 55;
        }            
        public int chapterID;
    }
}
