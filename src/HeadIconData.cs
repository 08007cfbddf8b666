/// <summary>
/// Three resource names in max, middle and min size for one deadid key.
/// </summary>
public class HeadIconData : ITableItem
{
	public int deadid;
	
	public string resource_name_max;
	
	public string resource_name_middle;
	
	public string resource_name_min;
	

	public int Key()
	{
		return deadid;
	}
}
