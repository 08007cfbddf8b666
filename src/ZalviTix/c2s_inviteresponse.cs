/*
 * Message id 28 under protocol.Kind carrying roomid, invitorid and result, all ints.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_inviteresponse : IMessage
{
	public c2s_inviteresponse(){
	        protokind = (ushort)protocol.Kind;
		msgid = 28;
	}	
    public int roomid;
    public int invitorid;
    public int result;
}
}
