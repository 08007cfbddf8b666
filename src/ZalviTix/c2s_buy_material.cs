/*
 * Message id 45 under protocol.Kind carrying isComponent, itemid and num, all ints.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_buy_material : IMessage
{
	public c2s_buy_material(){
	        protokind = (ushort)protocol.Kind;
		msgid = 45;
	}
	public int isComponent;
    public int itemid;
	public int num;	
}
}
