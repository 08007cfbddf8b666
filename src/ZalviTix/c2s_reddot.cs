/*
 * Field-less message, id 15 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_reddot : IMessage
{
	public c2s_reddot(){
	        protokind = (ushort)protocol.Kind;
		msgid = 15;
	}	

}
}
