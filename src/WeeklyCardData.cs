/// <summary>
/// Defines one row of the "weeklycard" table, keyed by day, with a reward string.
/// </summary>
public class Weeklycard : ITableItem
{
	public int day;  //天ID
	public string reward;  //奖励

	public int Key() { return day; }
}

public class WeeklycardManager : TableManager<Weeklycard, WeeklycardManager>
{
	public override string TableName() { return "weeklycard"; }
}
