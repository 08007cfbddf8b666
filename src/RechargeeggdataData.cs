/// <summary>
/// Defines one row of the "recharge_egg" table, keyed by id, holding a reward string and a weight;
/// the manager only names the table.
/// </summary>
public class Rechargeeggdata : ITableItem
{
	public int id;
	public string reward;
	public int weight;

	public int Key() { return id; }
}

public class RechargeeggdataManager : TableManager<Rechargeeggdata, RechargeeggdataManager>
{
	public override string TableName() { return "recharge_egg"; }
}
