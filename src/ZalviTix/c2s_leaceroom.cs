/*
 * Field-less message, id 26 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_leaceroom : IMessage
{
	public c2s_leaceroom(){
	        protokind = (ushort)protocol.Kind;
		msgid = 26;
	}	

}
}
