/*
 * Two field-less messages under protocol.Kind: c2s_activite_weekcard with id 72 and
 * c2s_reward_weekcard with id 73.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_activite_weekcard :IMessage
{
	public c2s_activite_weekcard()
	{
        protokind = (ushort)protocol.Kind; 
		msgid = 72;
	}
}
public class c2s_reward_weekcard :IMessage
{
	public c2s_reward_weekcard()
	{
        protokind = (ushort)protocol.Kind; 
		msgid = 73;
	}
}
}
