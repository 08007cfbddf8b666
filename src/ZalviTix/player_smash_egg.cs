/*
 * player_smash_egg is a field-less message, id 66 under protocol.Kind.
 */
using ZalviTix;

namespace ZalviTix
{
public class player_smash_egg : IMessage
{
    public player_smash_egg()
	{
        protokind = (ushort)protocol.Kind; 
		msgid = 66;
	}

}
}
