/// <summary>
/// Maps a count to a cost; count itself is the row key returned by Key().
/// </summary>
public class GoldModeCostData : ITableItem
{
	public int count;

	public int cost;


	public int Key()
	{
		return count;
	}
}
