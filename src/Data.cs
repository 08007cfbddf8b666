/// <summary>
/// Minimal row holding only Id, which Key() returns as its key.
/// </summary>
public class Data : ITableItem
{
    public int Id;

    public int Key()
    {
        return Id;
    }
}
