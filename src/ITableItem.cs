/// <summary>
/// One row of a table; Key() is the value the row is looked up by.
/// </summary>
public interface ITableItem
{
    int Key();
}
