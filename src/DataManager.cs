/// <summary>
/// Maps Data rows to the table named "Data" through TableName().
/// </summary>
public class DataManager : TableManager<Data, DataManager>
{
    public override string TableName()
    {
        return "Data";
    }
}
