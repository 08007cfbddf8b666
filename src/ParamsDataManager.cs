/// <summary>
/// Binds ParamsData rows to the "params" table through TableName().
/// </summary>
public class ParamsDataManager: TableManager<ParamsData, ParamsDataManager>
{	
public override string TableName()
	{
		return "params";
	}
}
