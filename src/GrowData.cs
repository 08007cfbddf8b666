/// <summary>
/// One row of "grow", keyed by level.
/// </summary>
public class GrowData : ITableItem
{
	public int level;

	public string reward;


	/// <summary>
	/// 获取当前的行对象的唯一标识，如果你一行数据，就是一个对象的话能够找到其中的一个data域并且
	/// 该对象在本表中是唯一的话能够获取需要的行对象。
	/// </summary>
	/// /// <returns>唯一表示标签</returns>
	public int Key()
	{
		// The level is the key, so each level appears once.
		return level;
	}
}
