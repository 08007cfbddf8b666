/*
 * One row of the activity table; Key returns its integer id field.
 */
using UnityEngine;

public class ActivityData : ITableItem
{
	public int id;
	public string name;
	public string begin;
	public string end;
	public string dscr;
	public int preferential;

	public ActivityData()
	{

	}

	public int Key()
	{
		return id;
	}
}
