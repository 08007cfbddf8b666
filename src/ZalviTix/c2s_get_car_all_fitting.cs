/*
 * Field-less message, id 112 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_get_car_all_fitting : IMessage
{
	public c2s_get_car_all_fitting(){
	        protokind = (ushort)protocol.Kind;
		msgid = 112;
	}
}
}
