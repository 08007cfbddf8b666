/// <summary>
/// Binds HeadIconData rows to the "Headportrait" table through TableName().
/// </summary>
public class HeadIconManager : TableManager<HeadIconData, HeadIconManager>
{
    public override string TableName()
    {
        return "Headportrait";
    }
}
