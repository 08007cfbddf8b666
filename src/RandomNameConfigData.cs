/// <summary>
/// Row of three name-part strings, name1 to name3, keyed by id.
/// </summary>
public class RandomNameConfigData:ITableItem
{
 public int id;
 public string name1;
 public string name2;
 public string name3;

     public int Key()
     {
         return id;
     }
}
