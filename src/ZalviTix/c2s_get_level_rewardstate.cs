/*
 * Field-less message, id 64 under protocol.Kind, with nothing else to set.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_get_level_rewardstate : IMessage
{
	public c2s_get_level_rewardstate(){
        protokind = (ushort)protocol.Kind;
		msgid = 64;
	}	
}
}
