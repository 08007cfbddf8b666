/// <summary>
/// Defines one row of the "7day" table, keyed by id, with reward, name and icon strings; the
/// manager only supplies the table name.
/// </summary>
public class SignData : ITableItem
{
	public int id;          //编号，唯一ID
	public string reward;       
	public string name;       
	public string icon;       

	public int Key() { return id; }
}

public class SignDataManager : TableManager<SignData, SignDataManager>
{
	public override string TableName() { return "7day"; }
}
