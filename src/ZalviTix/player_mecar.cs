/*
 * Two messages under protocol.Kind: c2s_getmecar, id 106, has no fields, while c2s_buycar, id 101,
 * carries carid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_getmecar : IMessage
{
	public c2s_getmecar(){
	        protokind = (ushort)protocol.Kind;
		msgid = 106;
	}
}
public class c2s_buycar : IMessage
{
	public c2s_buycar(){
	        protokind = (ushort)protocol.Kind;
		msgid = 101;
	}
	
	public int carid;
}
}
