/*
 * Base for each outgoing message type here: subclasses set protokind and msgid in their
 * constructors, and callers read them back through ProtoKind and MSGID.
 */
namespace ZalviTix
{
	public class IMessage
	{
        protected ushort protokind;
		protected ushort msgid;
        public IMessage()
		{
		 
		}

        public ushort ProtoKind
        {
            get { return protokind; }
        }

        public ushort MSGID
		{
			get { return msgid;}
		}

    }


}
