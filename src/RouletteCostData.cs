/// <summary>
/// Defines one row of the "roulette_cost" table, keyed by the count itself, so each count value
/// maps to one type and cost; the manager only names the table.
/// </summary>
public class RouletteCostData : ITableItem
{
	public int count;   //次数  
	public int type;    //1.使用金币等 可以无限制使用2.使用钻石只能使用一定次数
	public int cost;    //花费

	public int Key() { return count; }
}

public class RouletteCostDataManager : TableManager<RouletteCostData, RouletteCostDataManager>
{
	public override string TableName() { return "roulette_cost"; }
}
