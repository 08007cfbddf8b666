/*
 * c2s_RankList, id 103, carries rankType, and c2s_Rank_receiveaward, id 107, has no fields; both
 * use protocol.Kind.
 */
using ZalviTix;

namespace ZalviTix
{
public class c2s_RankList: IMessage
{
	public c2s_RankList(){
	        protokind = (ushort)protocol.Kind;
		msgid = 103;
	}	
	public int rankType;
}
public class c2s_Rank_receiveaward : IMessage
{
	public c2s_Rank_receiveaward(){
	        protokind = (ushort)protocol.Kind;
		msgid = 107;
	}
}
}
