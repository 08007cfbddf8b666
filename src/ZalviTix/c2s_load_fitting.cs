/*
 * Message id 115 under protocol.Kind, carrying carid and fittingid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_load_fitting : IMessage
{
	public c2s_load_fitting(){
	        protokind = (ushort)protocol.Kind;
		msgid = 115;
	}
	public int carid;
	public int fittingid;
}
}
