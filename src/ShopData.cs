/// <summary>
/// Defines one row of the "car_shop" table, keyed by id, and lets the manager find a row by the car
/// it sells instead of by key.
/// </summary>
public class ShopData : ITableItem
{
	public int id;  //编号
	public string name;  //名称
	public string ResName;  //图片路径
	public int buytype;  //购买方式
	public int price;  //价格（钻石）
	public int day;
	public int iconID;  //图标id
    public int carID;  //车的id
	
	public int Key() { return id; }
}

public class ShopDataManager : TableManager<ShopData, ShopDataManager>
{
	public override string TableName() { return "car_shop"; }

    /// <summary>
    /// Scans GetAllItem in order and returns the first row whose carID matches, so if two rows sell
    /// the same car the later one is never returned; null when none match.
    /// </summary>
    public ShopData GetItemByCarID(int carId)
    {
        ShopData[] items = GetAllItem();
        ShopData result = null;
        for (int i = 0; i < items.Length; i++)
        {
            if (carId == items[i].carID)
            {
                result = items[i];
                break;
            }
        }
        return result;
    }
}
