/*
 * One row of the buff table; Key returns its id field, not the buff field.
 */
using UnityEngine;

public class BuffData : ITableItem
{
    public int id;
    public int buff;
    public int effectid;
    public int value;
    public int continuedtime;
    public string dscr;
    public int type;

	public BuffData()
	{

	}

	public int Key()
	{
		return id;
	}
}
