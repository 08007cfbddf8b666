/// <summary>
/// Defines one row of the "season_time" table, keyed by id, with start and end kept as raw strings;
/// the manager only names the table.
/// </summary>
public class SeasonTimeData : ITableItem
{
	public int id;          //编号，唯一ID
	public string start;       
	public string end;       

	public int Key() { return id; }
}

public class SeasonTimeManager : TableManager<SeasonTimeData, SeasonTimeManager>
{
	public override string TableName() { return "season_time"; }
}
