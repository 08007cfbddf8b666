/*
 * Field-less message, id 100 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_getshop : IMessage
{
	public c2s_getshop(){
	        protokind = (ushort)protocol.Kind;
		msgid = 100;
	}
}
}
