/*
 * Two messages under protocol.Kind sharing rechargeId: c2s_recharge, id 19, sends only that, while
 * c2s_apply_charge, id 65, adds tokenlo with a len field.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_recharge : IMessage
{
	public c2s_recharge(){
	        protokind = (ushort)protocol.Kind;
		msgid = 19;
	}	
	public int rechargeId;	
}
public class c2s_apply_charge : IMessage
{
	public c2s_apply_charge(){
	        protokind = (ushort)protocol.Kind;
		msgid = 65;
	}	
	public int rechargeId;	
	public uint len;
	public string tokenlo;
}
}
