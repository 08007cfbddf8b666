/// <summary>
/// Message text row keyed by ID.
/// </summary>
public class MessageInfo:ITableItem
{		
 public int ID;
 public string Message;

    public int Key()
    {
        return ID;
    }
}
