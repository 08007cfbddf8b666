/*
 * Message id 20 carrying roleid, carid and a name whose namelen field starts at 32.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_choose_car : IMessage
{
	public c2s_choose_car(){
	        protokind = (ushort)protocol.Kind;
		msgid = 20;
	}	
	public int roleid;	

	public int carid;	

	public string name;
	public uint namelen = 32;
}
}
