/*
 * Message id 2 carrying lastK and a syndata array, with length beside it.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_syn_pos : IMessage
{
	public c2s_syn_pos(){
	        protokind = (ushort)protocol.Kind;
		msgid = 2;
	}	
	
	public int lastK;
	
	public uint length;
	
	public syndata[] data;
}
}
