/*
 * Two messages under protocol.Kind: c2s_chest_operation, id 70, carries chestid and operation,
 * while c2s_get_chest, id 71, has no fields.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_chest_operation :IMessage
{
	public c2s_chest_operation()
	{
        protokind = (ushort)protocol.Kind; 
		msgid = 70;
	}
	public int chestid;
	public int operation;
}
public class c2s_get_chest :IMessage
{
	public c2s_get_chest()
	{
        protokind = (ushort)protocol.Kind; 
		msgid = 71;
	}
}
}
