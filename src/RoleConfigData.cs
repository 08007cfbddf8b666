/// <summary>
/// Defines one row of the "role" table, keyed by id, with a resource string and four voice ids; the
/// manager only supplies the table name.
/// </summary>
public class RoleConfigData : ITableItem
{
	public int id;          //编号，唯一ID
	public string resource;
	public int voice_1;
	public int voice_2;
	public int voice_3;
	public int voice_4;

	public int Key() { return id; }
}

public class RoleConfigDataManager : TableManager<RoleConfigData, RoleConfigDataManager>
{
	public override string TableName() { return "role"; }

}
