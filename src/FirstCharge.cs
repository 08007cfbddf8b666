/// <summary>
/// First-recharge reward row with name, icon and reward string, keyed by id.
/// </summary>
public class FirstCharge : ITableItem
{
	public int id;

	public string reward;

	public string name;

	public string icon;


	public int Key()
	{
		return id;
	}
}
