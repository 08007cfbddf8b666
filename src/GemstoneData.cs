/// <summary>
/// Gemstone row: resource name, Blood and Mp amounts, Fraction, Type and effect, keyed by ID.
/// </summary>
public class GemstoneData:ITableItem
{		
 public int ID;
 public string Res_name;
 public int Blood;
 public int Mp;
 public int Fraction;
 public int Type;
 public int effect;

    public int Key()
    {
        return ID;
    }
}
