/// <summary>
/// Defines one row of the "shop_badage" table, keyed by id, giving an item type, item id, price and
/// description; the manager only names the table.
/// </summary>
public class ShopBadage : ITableItem
{
	public int id;  //编号
	public int itemtype;   //道具类型
	public int itemid;  //道具ID
	public int price;  //价格
	public string dscr;  //徽章

	public int Key() { return id; }
}

public class ShopBadageManager : TableManager<ShopBadage, ShopBadageManager>
{
	public override string TableName() { return "shop_badage"; }
}
