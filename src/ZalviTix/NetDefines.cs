/*
 * Declares delegate signatures for callbacks and for encoding and decoding messages, along with
 * the field layouts of the message, package and UDP headers.
 */
namespace ZalviTix
{
    public delegate void CallBackFunc(object ret);

    public delegate object FuncDelegateDe(byte[] buff);

    public delegate byte[] FuncDelegateEn(IMessage msgStruct);

    public delegate void SysCallBackFunc();

    internal struct stMessageHead
    {
        /// <summary>
        /// The field widths add up to 16 bytes: two ushorts and three uints.
        /// </summary>
        public ushort wMsgLen;
        public ushort wProto;
        public uint dwMsgId;
        public uint dwSynIndex;
        public uint dwErrCode;
    }

    internal struct stPackageHead
    {
        public ushort wCheckSum;
        public ushort wMark;
        public ushort wDataLen;
    }

    internal struct stUdpHead
    {
        /// <summary>
        /// Three ints give 12 bytes of fields in total.
        /// </summary>
        public int msglen;
        public int userid;
        public int msgid;
    }
}
