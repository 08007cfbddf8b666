/// <summary>
/// Message row with type, priority, condition, info text and paramcount; keyed by id.
/// </summary>
public class GroundMsgConfigData : ITableItem
{
	public int id;

	public int type;

	public int priority;

	public int condition;

	public string info;

	public int paramcount;


	public int Key()
	{
		return id;
	}
}
