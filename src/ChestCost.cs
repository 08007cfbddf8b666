/// <summary>
/// Chest row with name, time, discount and a next id; keyed by id.
/// </summary>
public class ChestCost : ITableItem
{
	public int id;

	public int next;

	public string name;

	public int time;

	public int discount;


	public int Key()
	{
		return id;
	}
}
