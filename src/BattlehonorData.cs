/*
 * One row of the battlehonor table; Key returns its integer id field.
 */
using UnityEngine;

public class BattlehonorData : ITableItem
{
	public int id;
	public string name;
	public string condition;
	public string dscr;
	public string icon;
	public string sound;

	public BattlehonorData()
	{

	}

	public int Key()
	{
		return id;
	}
}
