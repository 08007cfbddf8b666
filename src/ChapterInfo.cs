/// <summary>
/// One chapter row with its levels list kept as a raw string, plus icon, name and level limit;
/// Key() returns id.
/// </summary>
public class ChapterInfo : ITableItem
{
	public int id;

	public string levels;

	public string iconname;

	public string chaptername;

	public int levellimit;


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
