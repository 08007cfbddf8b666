/// <summary>
/// Row keyed by ID with a Fraction value, position and resource strings, gold and other reward
/// strings, and AI car and skill levels.
/// </summary>
public class Fractionposition : ITableItem
{
 public int ID;
public int Fraction;
public string position;
public string resname;
public string resname2;
public string resnameda;
public string rewardGold;
public int AICarLevel;
public int AISkillLevel;
public string reward;


    public int Key()
    {
        return ID;
    }
}
