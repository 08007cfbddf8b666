/// <summary>
/// Binds RandomNameConfigData rows to the table named "name" via TableName().
/// </summary>
public class RandomNameConfigManager : TableManager<RandomNameConfigData, RandomNameConfigManager>
{
public override string TableName()
    {
        return "name";
    }
}
