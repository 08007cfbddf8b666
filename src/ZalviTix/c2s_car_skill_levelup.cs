/*
 * Message id 118 under protocol.Kind, carrying carid and skillid.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_car_skill_levelup : IMessage
{
	public c2s_car_skill_levelup(){
	        protokind = (ushort)protocol.Kind;
		msgid = 118;
	}
	public int carid;
	public int skillid;
}
}
