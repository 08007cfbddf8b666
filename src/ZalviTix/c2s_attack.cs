/*
 * Message id 11 carrying userid, skillid and a target array, with cnt alongside that array.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_attack : IMessage
{
	public c2s_attack(){
	        protokind = (ushort)protocol.Kind;
		msgid = 11;
	}	
	public int userid;
	public int skillid;
	
	public uint cnt;
	
	public int[] target;
}
}
