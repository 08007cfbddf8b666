/// <summary>
/// Binds FirstCharge rows to the "First_recharge" table through TableName().
/// </summary>
public class FirstChargeManager : TableManager<FirstCharge, FirstChargeManager>
{
	public override string TableName()
	{
		return "First_recharge";
	}
}
