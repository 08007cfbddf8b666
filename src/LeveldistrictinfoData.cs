/// <summary>
/// Describes one map row: name and resource, box position and time, center point, room type, game
/// time, gemstones, refresh, road sizes, starting positions, destruction tags, sound, day, incident
/// ids and cycle. Positions and lists stay unparsed strings; Key() returns ID.
/// </summary>
public class LeveldistrictinfoData:ITableItem
{		
 public int ID;
 public string Name;
 public string ResourceName;
 public string boxpos;
 public int boxtime;
 public string centerpoint;
 public int roomtype;
 public int Gametime;
 public string gemstones;
 public float Refresh;
 public string roadSize;
 public string noroadSize;
 public string playerInitialPosition;
 public string DestructionTags;
 public int soundid;
 public int day;
 public string IncidentID;
 public int cycle;

    public int Key()
    {
        return ID;
    }
}
