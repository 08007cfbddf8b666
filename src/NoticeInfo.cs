/// <summary>
/// Notice row with type, name, start and end times kept as strings, icon name and content; Key()
/// returns id.
/// </summary>
public class NoticeInfo : ITableItem
{
	public int id;

	public int type;

	public string name;

	public string starttime;

	public string endtime;

	public string iconname;

	public string content;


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
