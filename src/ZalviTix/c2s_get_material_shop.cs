/*
 * Field-less message, id 46 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_get_material_shop : IMessage
{
	public c2s_get_material_shop(){
			protokind = (ushort)protocol.Kind;
			msgid = 46;
	}
}
}
