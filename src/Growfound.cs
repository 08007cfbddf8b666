/// <summary>
/// Pairs a level with a diamond amount; the level is the row key.
/// </summary>
public class Growfound : ITableItem
{
	public int level;

	public int diamond;

	public int Key()
	{
		return level;
	}
}
