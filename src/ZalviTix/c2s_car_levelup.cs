/*
 * Message id 117 under protocol.Kind whose sole payload is carid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_car_levelup : IMessage
{
	public c2s_car_levelup(){
	        protokind = (ushort)protocol.Kind;
		msgid = 117;
	}
	public int carid;
}
}
