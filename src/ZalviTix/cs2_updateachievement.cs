/*
 * Field-less message, id 13 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class cs2_updateachievement : IMessage
{
	public cs2_updateachievement(){
	        protokind = (ushort)protocol.Kind;
		msgid = 13;
	}	
}
}
