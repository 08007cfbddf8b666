/*
 * One row of the achive table; Key returns its integer id.
 */
using UnityEngine;

public class AchiData : ITableItem
{
	
	public int id;
	public string name;
	public string finish;
	public int line;
	public int next;
	public int gold;
	public int diamond;

	public AchiData()
	{

	}

	public int Key()
	{
		return id;
	}
}
