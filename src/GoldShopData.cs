/// <summary>
/// Shop row with item type, name, convert, need and give amounts, icon and subject, keyed by id.
/// </summary>
public class GoldShopData : ITableItem
{
	public int id;

	public int ItemType;

	public string name;

	public int convertNum;

	public int needNum;

	public int giveNum;

	public string icon;

	public string subject;


	public int Key()
	{
		return id;
	}
}
