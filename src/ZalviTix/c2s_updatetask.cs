/*
 * Field-less message, id 17 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_updatetask : IMessage
{
	public c2s_updatetask(){
	        protokind = (ushort)protocol.Kind;
		msgid = 17;
	}	
}
}
