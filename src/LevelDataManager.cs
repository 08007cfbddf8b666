/// <summary>
/// Binds LevelData rows to the table named "level" through TableName().
/// </summary>
public class LevelDataManager : TableManager<LevelData, LevelDataManager>
{
	public override string TableName()
	{
		return "level";
	}
}
