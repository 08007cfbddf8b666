/// <summary>
/// Describes one stage row: its chapter and index, map and level numbers, prev and next stage ids,
/// car count, three star condition and description pairs, reward strings, enemy and wave data and
/// boss settings. Composite values such as rewards and enemies stay unparsed strings. Key() returns
/// id.
/// </summary>
public class CopylevelInfo : ITableItem
{
	public int id;

	public string name;

	public int chapter;

	public string chaptername;

	public int levelindex;

	public int mapinfo;

	public int level;

	public int prev;

	public int next;

	public int carnum;

	public string star1;

	public string dscr1;

	public string star2;

	public string dscr2;

	public string star3;

	public string dscr3;

	public string onceReward;

	public string reward;

	public string enemyinfo;

	public int wave;

	public string enemys;

	public int boss;

	public int bosstime;

	public string iconname;


	/// <summary>
	/// 获取当前的行对象的唯一标识，如果你一行数据，就是一个对象的话能够找到其中的一个data域并且
	/// 该对象在本表中是唯一的话能够获取需要的行对象。
	/// </summary>
	/// /// <returns>唯一表示标签</returns>
	public int Key()
	{
		return id;
	}
}
