/*
 * Field-less message, id 113 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_get_car_all_material : IMessage
{
	public c2s_get_car_all_material(){
	        protokind = (ushort)protocol.Kind;
		msgid = 113;
	}
}
}
