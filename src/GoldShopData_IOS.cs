/// <summary>
/// Same columns as GoldShopData plus an iosid string per row; Key() returns id.
/// </summary>
public class GoldShopData_IOS : ITableItem
{
	public int id;

	public int ItemType;

	public string name;

	public int convertNum;

	public int needNum;

	public int giveNum;

	public string icon;

	public string subject;

	public string iosid;


	public int Key()
	{
		return id;
	}
}
