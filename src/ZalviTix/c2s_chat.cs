/*
 * Message id 78 carrying channel, userid, and text, with textlen held separately.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_chat: IMessage
{
	public c2s_chat()
	{
		protokind = (ushort)protocol.Kind;
		msgid = 78;
	}

public int channel;

public int userid;

public uint textlen;

public string text;
}
}
