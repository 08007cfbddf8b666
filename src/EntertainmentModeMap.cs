/// <summary>
/// Links a map id to a mode type number; Key() returns Id.
/// </summary>
public class EntertainmentModeMap:ITableItem
{		
 public int Id;
public int MapId;
public int ModelType;


    public int Key()
    {
        return Id;
    }
}
