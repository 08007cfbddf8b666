/*
 * Message id 32 under protocol.Kind carrying mailID and an int operation code.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_mail_operation: IMessage
{
	public c2s_mail_operation(){
	        protokind = (ushort)protocol.Kind;
		msgid = 32;
	}	
	public int mailID;
	public int operation;//0为阅读  1为领取
}
}
