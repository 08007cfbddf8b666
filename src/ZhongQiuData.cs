/// <summary>
/// Defines one row of the "7dayguoqing" table, keyed by id, with reward, name and icon strings; the
/// manager only names the table.
/// </summary>
public class ZhongQiuData : ITableItem
{
	public int id;          //编号，唯一ID
	public string reward;
	public string name;
	public string icon;


	public int Key() { return id; }
}

public class ZhongQiuTabelManager : TableManager<ZhongQiuData, ZhongQiuTabelManager>
{
	public override string TableName() { return "7dayguoqing"; }
}
