/// <summary>
/// Binds LeveldistrictinfoData rows to the "map_info" table through TableName().
/// </summary>
public class LeveldistrictinfoDataManager : TableManager<LeveldistrictinfoData, LeveldistrictinfoDataManager>
{	
public override string TableName()
	{
		return "map_info";
	}
}
