/*
 * Message id 48 under protocol.Kind whose sole payload is carid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_convert_car : IMessage
{
	public c2s_convert_car(){
			protokind = (ushort)protocol.Kind;
			msgid = 48;
	}
public int carid;
}
}
