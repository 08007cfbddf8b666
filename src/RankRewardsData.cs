/// <summary>
/// Defines one row of the "rank_rewards" table, keyed by rank with a rewards string; the manager
/// only supplies the table name.
/// </summary>
public class RankRewardsData : ITableItem
{
	public int rank;
	public string rewards;

	public int Key() { return rank; }
}

public class RankRewardsManager : TableManager<RankRewardsData, RankRewardsManager>
{
	public override string TableName() { return "rank_rewards"; }
}
