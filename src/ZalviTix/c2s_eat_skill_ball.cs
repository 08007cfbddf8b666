/*
 * Message id 62 under protocol.Kind, carrying userid and an int id.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_eat_skill_ball : IMessage
{
	public c2s_eat_skill_ball(){
        protokind = (ushort)protocol.Kind;
		msgid = 62;
	}
	public int userid;    
	public int id;
}
}
