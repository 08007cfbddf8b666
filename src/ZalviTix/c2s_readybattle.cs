/*
 * Field-less message, id 110 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_readybattle : IMessage
{
	public c2s_readybattle(){
	        protokind = (ushort)protocol.Kind;
		msgid = 110;
	}	
}
}
