/// <summary>
/// Defines one row of the "ResIconConfig" table, keyed by ID, pairing an icon name with an icon
/// type; the manager only supplies the table name.
/// </summary>
public class ResIconConfig : ITableItem
{
	public int ID;          //编号，唯一ID
	public string IconName;        //名称
	public int IconType;        //图片类型

	public int Key() { return ID; }
}

public class ResIconConfigManager : TableManager<ResIconConfig, ResIconConfigManager>
{
	public override string TableName() { return "ResIconConfig"; }
	
}
