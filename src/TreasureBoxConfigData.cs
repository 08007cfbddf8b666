/// <summary>
/// Defines one row of the "question_box" table, keyed by ID, with a resource name, random weight,
/// skill id and description; the manager only names the table.
/// </summary>
public class TreasureBoxConfigData : ITableItem
{
	public int ID;          //编号，唯一ID
	public string resname;      //随机到的道具ID
	public int weight;	//权重
	public int skillid;    //技能ID
	public string dscr;     //描述

	public int Key() { return ID; }
}

public class TreasureBoxConfigManager : TableManager<TreasureBoxConfigData, TreasureBoxConfigManager>
{
	public override string TableName() { return "question_box"; }
}
