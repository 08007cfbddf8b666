/// <summary>
/// Binds BumperCarAttribute rows to the table named "car_attribute" through TableName().
/// </summary>
public class BumperCarAttributeManager : TableManager<BumperCarAttribute, BumperCarAttributeManager>
{
    public override  string  TableName()
    {
        return "car_attribute";
    }
    
}
