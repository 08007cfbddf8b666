/*
 * Message id 21 under protocol.Kind carrying userid, skillid and slotid, all ints.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_release_skill : IMessage
{
	public c2s_release_skill(){
	        protokind = (ushort)protocol.Kind;
		msgid = 21;
	}	
	public int userid;
	public int skillid;
	public int slotid;
}
}
