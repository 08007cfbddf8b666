/*
 * Message id 31 under protocol.Kind whose sole payload is selectskillID.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_selectskill : IMessage
{
	public c2s_selectskill(){
	        protokind = (ushort)protocol.Kind;
		msgid = 31;
	}	
public int selectskillID;
}
}
