/*
 * Field-less message, id 6 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_ping : IMessage
{
	public c2s_ping(){
	        protokind = (ushort)protocol.Kind;
		msgid = 6;
	}	

}
}
