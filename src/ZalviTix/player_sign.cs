/*
 * Two field-less messages under protocol.Kind: c2s_Sign with id 53 and c2s_zhongqiu with id 77.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_Sign : IMessage
{
	public c2s_Sign(){
    protokind = (ushort)protocol.Kind;
		msgid = 53;
	}	
}
public class c2s_zhongqiu : IMessage
{
	public c2s_zhongqiu(){
		protokind = (ushort)protocol.Kind;
		msgid = 77;
	}	
}
}
