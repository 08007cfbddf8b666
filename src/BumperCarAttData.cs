using UnityEngine;

/// <summary>
/// One car attribute row, keyed by id. It holds one integer per level from lv1 to lv30, and
/// BumperCarAttManager.getNum picks the column by level number.
/// </summary>
public class BumperCarAttData : ITableItem
{
    public int id;        //id
    public string dscr; //dscr
    public int lv1;        //lv1
    public int lv2;     //lv2
    public int lv3;        //lv3
    public int lv4;        //lv4
    public int lv5;        //lv5
    public int lv6;        //lv6
    public int lv7;        //lv7
    public int lv8;        //lv8
    public int lv9;        //lv9
    public int lv10;       //lv10
    public int lv11;        //lv11
    public int lv12;        //lv12
    public int lv13;        //lv13
    public int lv14;        //lv14
    public int lv15;        //lv15
    public int lv16;        //lv16
    public int lv17;        //lv17
    public int lv18;        //lv18
    public int lv19;        //lv19
    public int lv20;       //lv20
    public int lv21;        //lv21
    public int lv22;        //lv22
    public int lv23;        //lv23
    public int lv24;        //lv24
    public int lv25;        //lv25
    public int lv26;        //lv26
    public int lv27;        //lv27
    public int lv28;        //lv28
    public int lv29;        //lv29
    public int lv30;       //lv30


	public BumperCarAttData ()
	{

	}

	public int Key()
	{
		return id;
	}
}
