/// <summary>
/// Same shape as ParamsData, loaded from the same "params" table.
/// </summary>
public class Paramsdata : ITableItem
{
	public int id;

	public string value;

	public string name;


	/// <summary>
	/// 获取当前的行对象的唯一标识，如果你一行数据，就是一个对象的话能够找到其中的一个data域并且
	/// 该对象在本表中是唯一的话能够获取需要的行对象。
	/// </summary>
	/// /// <returns>唯一表示标签</returns>
	public int Key()
	{
		// Rows are looked up by id.
		return id;
	}
}

public class ParamsManager : TableManager<Paramsdata, ParamsManager>
{
	/// <summary>
	/// 获取表名字
	/// 每个表应该根据实际情况来确定表名，该方法用来
	/// 返回一张表的名字，所有的项目文件中表的名字都会返回
	/// 该项目中所有表的名字，用来统一处理所有表数据需要。
	/// </summary>
	/// /// <returns>当前表的名字</returns>
	public override string TableName()
	{
		// Reads the same table as ParamsDataManager.
		return "params";
	}
}
