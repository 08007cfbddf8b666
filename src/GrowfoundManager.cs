/// <summary>
/// Binds Growfound rows to the "growfound" table via TableName().
/// </summary>
public class GrowfoundManager : TableManager<Growfound, GrowfoundManager>
{
	public override string TableName()
	{
		return "growfound";
	}
}
