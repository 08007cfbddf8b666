/*
 * Four messages under protocol.Kind, each with its own msgid set in the constructor: c2s_gobattler
 * (102, carid), c2s_enterbattle (10, battletype), c2s_createbuffentity (5, userid and buffid) and
 * c2s_exitbattle (12, no fields).
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_gobattler : IMessage
{
	public c2s_gobattler(){
	        protokind = (ushort)protocol.Kind;
		msgid = 102;
	}
	
	public int carid;
}
public class c2s_enterbattle : IMessage
{
	public c2s_enterbattle(){
	        protokind = (ushort)protocol.Kind;
		msgid = 10;
	}	
	/// <summary>
	/// A byte, unlike the int fields around it, so it only holds 0 to 255.
	/// </summary>
	public byte battletype;
}
public class c2s_createbuffentity : IMessage
{
	public c2s_createbuffentity(){
	        protokind = (ushort)protocol.Kind;
		msgid = 5;
	}	
	public int userid;
	public int buffid;
}
public class c2s_exitbattle : IMessage
{
	public c2s_exitbattle(){
	        protokind = (ushort)protocol.Kind;
		msgid = 12;
	}	
}
}
