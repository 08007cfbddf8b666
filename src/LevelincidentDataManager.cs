/// <summary>
/// Binds LevelincidentData rows to the "map_incident" table through TableName().
/// </summary>
public class LevelincidentDataManager : TableManager<LevelincidentData, LevelincidentDataManager>
{	
public override string TableName()
	{
		return "map_incident";
	}
}
