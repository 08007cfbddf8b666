/// <summary>
/// One row giving a position as three floats plus a Priority, keyed by ID.
/// </summary>
public class BumperCarPosition : ITableItem
{
    public int ID;
    public int Priority;
    public float PositionX;
    public float PositionY;
    public float PositionZ;
    public int Key()
    {
        return ID;
    }
}
