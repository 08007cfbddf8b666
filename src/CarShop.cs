/// <summary>
/// One shop listing for a car: car id, token type, price, discount, purchase value and name; keyed
/// by id.
/// </summary>
public class CarShop : ITableItem
{

	public int id;

	public int carid;
	public int tokenType;
	public int price;

	public int discount;

	public int purchase;
	
	public string name;


	public int Key()
	{
		return id;
	}
}
