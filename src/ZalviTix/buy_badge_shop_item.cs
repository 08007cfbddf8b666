/*
 * Message id 68 under protocol.Kind, carrying a single int slotid.
 */
using ZalviTix;

namespace ZalviTix
{
public class buy_badge_shop_item : IMessage
{
    public buy_badge_shop_item()
	{
        protokind = (ushort)protocol.Kind; 
		msgid = 68;
	}
	public int slotid;
}
}
