/// <summary>
/// Defines one row of the "star_reward" table, keyed by id, with three reward strings named star12,
/// star18 and star24; the manager only supplies the table name.
/// </summary>
public class StarRewardData : ITableItem
{
	public int id;          //编号，唯一ID
	public string star12;       
	public string star18;       
	public string star24;       

	public int Key() { return id; }
}

public class StarRewardDataManager : TableManager<StarRewardData, StarRewardDataManager>
{
	public override string TableName() { return "star_reward"; }
}
