/*
 * Message id 119 carrying content, with contentLen preset to 600 in the constructor.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_send_mail : IMessage
{
	public c2s_send_mail(){
    protokind = (ushort)protocol.Kind;
		msgid = 119;
		contentLen = 600;
	}	
	public uint contentLen;
	public string content;
}
}
