public class ChapterInfoManager : TableManager<ChapterInfo, ChapterInfoManager>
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
		// Name the table loader uses. It must match the chapter table.
		return "chapter";
	}
}
