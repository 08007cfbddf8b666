/// <summary>
/// Holds one row of per-car attributes: display and resource names, price, base, per-level and
/// maximum stats, movement tuning values, and skill and role data kept as raw strings and ints.
/// Key() returns ID as the row key.
/// </summary>
public class BumperCarAttribute:ITableItem
{
 public int ID;
public string name;
public string resource_name;
public string UIItemIcon;
public string UIShowIcon;
public int price;
public string icon;
public int performance;
public float levelHP;
public float levelHurt;
public float levelMP;
public float levelVel;
public int baseHP;
public int baseMP;
public int playerbaseHurt;
public float baseVel;
public int baseMass;
public float thrust;
public float resistance;
public int maxHP;
public int maxHurt;
public int maxVel;
public int maxMP;
public float maxVelocity;
public float accelerateValue;
public float decelerateValue;
public string skills;
public int role;
public string often;
public string used;
    public int Key()
    {
        return ID;
    }
}
