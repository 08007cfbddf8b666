/// <summary>
/// Binds GuidanceConfig rows to the "GuidanceConfig" table through TableName().
/// </summary>
public class GuidanceConfigManager : TableManager<GuidanceConfig, GuidanceConfigManager>
{	
public override string TableName()
	{
		return "GuidanceConfig";
	}
}
