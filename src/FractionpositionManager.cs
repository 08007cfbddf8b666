/// <summary>
/// Binds Fractionposition rows to the "Fractionposition" table via TableName().
/// </summary>
public class FractionpositionManager : TableManager<Fractionposition, FractionpositionManager>
{
	public override string TableName()
	{
		return "Fractionposition";
	}
}
