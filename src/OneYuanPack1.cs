/// <summary>
/// Pack row with a need value and give string, keyed by id.
/// </summary>
public class OneYuanPack1 : ITableItem
{
	public int id;

	public int need;

	public string give;


	public int Key()
	{
		return id;
	}
}
