/*
 * Message id 30 under protocol.Kind whose sole payload is mapid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_changeroommap : IMessage
{
	public c2s_changeroommap(){
	        protokind = (ushort)protocol.Kind;
		msgid = 30;
	}	
    public int mapid;
}
}
