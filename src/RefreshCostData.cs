/// <summary>
/// Defines one row of the "refresh_cost" table, keyed by count rather than an id and holding a
/// cost; the manager only names the table.
/// </summary>
public class RefreshCostData : ITableItem
{
	public int count;          
	public int cost;        

	public int Key() { return count; }
}

public class RefreshCostDataManager : TableManager<RefreshCostData, RefreshCostDataManager>
{
	public override string TableName() { return "refresh_cost"; }
	
}
