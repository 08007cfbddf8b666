/*
 * Message id 7 carrying name, with namelen left at zero unless assigned.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_rename : IMessage
{
	public c2s_rename(){
	        protokind = (ushort)protocol.Kind;
		msgid = 7;
	}	
	
	public uint namelen;
	
	public string name;
}
}
