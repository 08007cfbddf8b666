/*
 * Message id 49 under protocol.Kind, also carrying only carid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_convert_gold : IMessage
{
	public c2s_convert_gold(){
			protokind = (ushort)protocol.Kind;
			msgid = 49;
	}
public int carid;
}
}
