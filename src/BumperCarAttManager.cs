/*
 * Table manager for the car_att rows. getNum fetches a row by id and returns the value stored in
 * whichever of its thirty per-level columns matches the requested level.
 */
using UnityEngine;

public class BumperCarAttManager : TableManager<BumperCarAttData, BumperCarAttManager>
{
	public  BumperCarAttManager()
	{

	}

	public override string TableName()
	{
		return "car_att";
	}

    /// <summary>
    /// Maps level 1 to 30 onto the matching lvN field of the row with this id; for example,
    /// getNum(id, 3) returns lv3. The row from GetItem is used without a null check, so the id must
    /// exist in the table.
    /// </summary>
    public int getNum(int id, int level)
    {
        BumperCarAttData itemData = GetItem(id);
        // Returned unchanged when level is outside 1 to 30, for example 0 or 31, because no branch
        // matches.
        int retvalue = 0;
        if (level == 1)
        {
            retvalue = itemData.lv1;
        }
        else if (level == 2)
        {
            retvalue = itemData.lv2;
        }
        else if (level == 3)
        {
            retvalue = itemData.lv3;
        }
        else if (level == 4)
        {
            retvalue = itemData.lv4;
        }
        else if (level == 5)
        {
            retvalue = itemData.lv5;
        }
        else if (level == 6)
        {
            retvalue = itemData.lv6;
        }
        else if (level == 7)
        {
            retvalue = itemData.lv7;
        }
        else if (level == 8)
        {
            retvalue = itemData.lv8;
        }
        else if (level == 9)
        {
            retvalue = itemData.lv9;
        }
        else if (level == 10)
        {
            retvalue = itemData.lv10;
        }
        else if (level == 11)
        {
            retvalue = itemData.lv11;
        }
        else if (level == 12)
        {
            retvalue = itemData.lv12;
        }
        else if (level == 13)
        {
            retvalue = itemData.lv13;
        }
        else if (level == 14)
        {
            retvalue = itemData.lv14;
        }
        else if (level == 15)
        {
            retvalue = itemData.lv15;
        }
        else if (level == 16)
        {
            retvalue = itemData.lv16;
        }
        else if (level == 17)
        {
            retvalue = itemData.lv17;
        }
        else if (level == 18)
        {
            retvalue = itemData.lv18;
        }
        else if (level == 19)
        {
            retvalue = itemData.lv19;
        }
        else if (level == 20)
        {
            retvalue = itemData.lv20;
        }
        else if (level == 21)
        {
            retvalue = itemData.lv21;
        }
        else if (level == 22)
        {
            retvalue = itemData.lv22;
        }
        else if (level == 23)
        {
            retvalue = itemData.lv23;
        }
        else if (level == 24)
        {
            retvalue = itemData.lv24;
        }
        else if (level == 25)
        {
            retvalue = itemData.lv25;
        }
        else if (level == 26)
        {
            retvalue = itemData.lv26;
        }
        else if (level == 27)
        {
            retvalue = itemData.lv27;
        }
        else if (level == 28)
        {
            retvalue = itemData.lv28;
        }
        else if (level == 29)
        {
            retvalue = itemData.lv29;
        }
        else if (level == 30)
        {
            retvalue = itemData.lv30;
        }
        // Exactly one branch can match, since each compares level with a different constant.
        return retvalue;   
    }
}
