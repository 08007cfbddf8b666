/*
 * Field-less message, id 47 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_refresh_material_shop : IMessage
{
	public c2s_refresh_material_shop(){
			protokind = (ushort)protocol.Kind;
			msgid = 47;
	}
}
}
