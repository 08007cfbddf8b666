/*
 * Message id 22 under protocol.Kind, carrying tag and synid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_get_friendlist: IMessage
{
	public c2s_get_friendlist(){
	        protokind = (ushort)protocol.Kind;
		msgid = 22;
	}	
    public int tag;
    public int synid;
}
}
