/*
 * Message id 52 under protocol.Kind whose sole payload is stepid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_guide_step : IMessage
{
	public c2s_guide_step(){
    protokind = (ushort)protocol.Kind;
		msgid = 52;
	}	
	public int stepid;
}
}
