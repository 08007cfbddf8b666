/*
 * Message id 114 under protocol.Kind, carrying a carid and a fittingid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_buy_fitting : IMessage
{
	public c2s_buy_fitting(){
	        protokind = (ushort)protocol.Kind;
		msgid = 114;
	}	
	public int carid;
	public int fittingid;
}
}
