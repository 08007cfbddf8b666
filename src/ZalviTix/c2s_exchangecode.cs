/*
 * Message id 54 carrying the exchangecode string plus a len field that starts at 32.
 */
using ZalviTix;

namespace ZalviTix
{
    public class c2s_exchangecode : IMessage
    {
        public c2s_exchangecode()
        {
            protokind = (ushort)protocol.Kind;
            msgid = 54;
        }	
        public string exchangecode;
    	public uint len = 32;
    }
}
