/// <summary>
/// Incident row: time, position string, buff id, radius, duration and effect id; keyed by id.
/// </summary>
public class LevelincidentData:ITableItem
{		
 public int id;
 public float time;
 public string pos;
 public int buffid;
 public float radius;
 public float continuedtime;
 public int effect_id;

    public int Key()
    {
        return id;
    }
}
