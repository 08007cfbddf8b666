/// <summary>
/// Defines one row of the "roulette" table, keyed by id, with separate gold and diamond draw
/// weights and a lucky bonus; the manager only supplies the table name and adds no lookups.
/// </summary>
public class RouletteData : ITableItem
{
	public int id;          //编号，唯一ID
	public int type;        //1是金币，其他对应道具表ID
	public int itemid;      //车ID
	public string name;     //名称
	public int itemcount;   //数量
	public int goldweight;  //金币权重
	public int diamondweight; //钻石抽权重
	public int lucky;       //对应幸运值加成


	public int Key() { return id; }
}

public class RouletteDataManager : TableManager<RouletteData, RouletteDataManager>
{
	public override string TableName() { return "roulette"; }
}
