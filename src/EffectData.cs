/// <summary>
/// Effect row: resource name and a position string, keyed by effectID.
/// </summary>
public class EffectData:ITableItem
{ 
  public int effectID;
  public string ResourceName;
  public string pos;

   public int Key()
   {
       return effectID;
   }
}
