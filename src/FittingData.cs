/// <summary>
/// One fitting item row: type, model name, UI effect, icon, insale and isnew values, token, price,
/// discount, day, texts, attribute strings and role; Key() returns id.
/// </summary>
public class FittingData : ITableItem
{
	public int id;

	public int type;

	public string modename;

	public string effect_ui;

	public string icon;

	public int insale;

	public int isnew;

	public int token;

	public int price;

	public int discount;

	public int day;

	public string name;

	public string dscr;

	public string attribute;

	public string attrdscr;

	public int role;


	public int Key()
	{
		return id;
	}
}
