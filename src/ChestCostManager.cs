/// <summary>
/// Binds ChestCost rows to the "chest_cost" table via TableName().
/// </summary>
public class ChestCostManager : TableManager<ChestCost, ChestCostManager>
{
	public override string TableName()
	{
		return "chest_cost";
	}
}
