/*
 * Message id 69 carrying an int id and two strings, str and revc, each with its own length field.
 */
using ZalviTix;

namespace ZalviTix
{
    public class ios_pay_sign : IMessage
	{
		public ios_pay_sign()
		{
			protokind = (ushort)protocol.Kind;
			msgid = 69;
		}

		public int id;
        public uint uidlen;
        public string str;
        public uint urecvlen;
        public string revc;
	}
}
