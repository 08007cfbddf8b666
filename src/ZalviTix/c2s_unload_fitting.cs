/*
 * Message id 116 under protocol.Kind, carrying carid and fittingid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_unload_fitting : IMessage
{
	public c2s_unload_fitting(){
	        protokind = (ushort)protocol.Kind;
		msgid = 116;
	}
	public int carid;
	public int fittingid;
}
}
