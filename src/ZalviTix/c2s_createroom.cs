/*
 * Message id 25 under protocol.Kind whose sole payload is roomtpye, an int.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_createroom : IMessage
{
	public c2s_createroom(){
	        protokind = (ushort)protocol.Kind;
		msgid = 25;
	}	
	public int roomtpye;	
}
}
