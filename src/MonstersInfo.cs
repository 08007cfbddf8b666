/// <summary>
/// Monster row with name, type, car id, skills string and level, base HP, hurt, MP and velocity,
/// and crit; keyed by id.
/// </summary>
public class MonstersInfo : ITableItem
{
	public int id;

	public string name;

	public int type;

	public int carid;

	public string skills;

	public int skilllevel;

	public int baseHP;

	public int baseHurt;

	public int baseMP;

	public int baseVel;

	public int crit;


	public int Key()
	{
		return id;
	}
}
