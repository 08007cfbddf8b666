/// <summary>
/// Binds MonstersInfo rows to the "monsters" table through TableName().
/// </summary>
public class MonstersInfoManager : TableManager<MonstersInfo, MonstersInfoManager>
{
	public override string TableName()
	{
		return "monsters";
	}
}
