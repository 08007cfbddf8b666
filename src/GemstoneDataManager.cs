/// <summary>
/// Binds GemstoneData rows to the table named "map_stone" through TableName().
/// </summary>
public class GemstoneDataManager : TableManager<GemstoneData, GemstoneDataManager>
{	
public override string TableName()
	{
		return "map_stone";
	}
}
