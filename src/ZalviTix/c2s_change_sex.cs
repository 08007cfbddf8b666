/*
 * Message id 59 under protocol.Kind whose sole payload is the int sex.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_change_sex : IMessage
{
	public c2s_change_sex(){
    protokind = (ushort)protocol.Kind;
		msgid = 59;
	}	
	public int sex;
}
}
