/// <summary>
/// Defines one row of the "resurrection" table, keyed by ID, with a type and a number; the manager
/// only names the table.
/// </summary>
public class ResurrectionData : ITableItem
{
	public int ID;
	public int type;
	public int number;

	public int Key() { return ID; }
}

public class ResurrectionDataManager : TableManager<ResurrectionData, ResurrectionDataManager>
{
	public override string TableName() { return "resurrection"; }
}
