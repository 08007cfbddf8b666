/// <summary>
/// Binds GoldModeCostData rows to the "gold_cost" table through TableName().
/// </summary>
public class GoldModeCostTabelMgr : TableManager<GoldModeCostData, GoldModeCostTabelMgr>
{
	public override string TableName()
	{
		return "gold_cost";
	}
}
