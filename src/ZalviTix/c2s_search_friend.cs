/*
 * Message id 24 carrying name, with len left at zero unless assigned.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_search_friend: IMessage
{
	public c2s_search_friend(){
	        protokind = (ushort)protocol.Kind;
		msgid = 24;
	}	
    public uint len;
    public string name;
}
}
