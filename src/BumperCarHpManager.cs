/// <summary>
/// Reads the "car_hp" table and resolves one car's value at one level. getNum fetches the row for
/// id with GetItem, then an if/else chain maps level n to field lvn, so getNum(id, 12) returns that
/// row's lv12. num starts at 0 and is returned as is when no branch matches, so a level of 0, a
/// negative level or one above 30 yields 0; in that case the fetched row is never dereferenced. A
/// level past 30 needs both a new lv field on BumperCarHpData and a matching branch here, and the
/// same chain is repeated in the mp and speed managers.
/// </summary>
public class BumperCarHpManager : TableManager<BumperCarHpData, BumperCarHpManager>
{
    public override string TableName()
    {
        return "car_hp";
    }
    /// <summary>
    /// 获得对应的车的对应等级血量
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public int getNum(int id, int level)
    {
        BumperCarHpData data = GetItem(id);
        int num = 0;
        if (level == 1)
        {
            num =                  data.lv1;
        }
        else if (level == 2)
        {
            num =                  data.lv2;
        }
        else if (level == 3)
        {
            num =                  data.lv3;
        }
        else if (level == 4)
        {
            num =                  data.lv4;
        }
        else if (level == 5)
        {
            num =                  data.lv5;
        }
        else if (level == 6)
        {
            num =                  data.lv6;
        }
        else if (level == 7)
        {
            num =                  data.lv7;
        }
        else if (level == 8)
        {
            num =                  data.lv8;
        }
        else if (level == 9)
        {
            num =                  data.lv9;
        }
        else if (level == 10)
        {
            num =                  data.lv10;
        }
        else if (level == 11)
        {
            num =                  data.lv11;
        }
        else if (level == 12)
        {
            num =                  data.lv12;
            
        }
        else if (level == 13)
        {
            num =                  data.lv13;
        }
        else if (level == 14)
        {
            num =                  data.lv14;
        }
        else if (level == 15)
        {
            num =                  data.lv15;
        }
        else if (level == 16)
        {
            num =                  data.lv16;
        }
        else if (level == 17)
        {
            num =                  data.lv17;
        }
        else if (level == 18)
        {
            num =                  data.lv18;
        }
        else if (level == 19)
        {
            num =                  data.lv19;
        }
        else if (level == 20)
        {
            num =                  data.lv20;
        }
        else if (level == 21)
        {
            num =                  data.lv21;
        }
        else if (level == 22)
        {
            num =                  data.lv22;
        }
        else if (level == 23)
        {
            num =                  data.lv23;
        }
        else if (level == 24)
        {
            num =                  data.lv24;
        }
        else if (level == 25)
        {
            num =                  data.lv25;
        }
        else if (level == 26)
        {
            num =                  data.lv26;
        }
        else if (level == 27)
        {
            num =                  data.lv27;
        }
        else if (level == 28)
        {
            num =                  data.lv28;
        }
        else if (level == 29)
        {
            num =                  data.lv29;
        }
        else if (level == 30)
        {
            num =                  data.lv30;
        }
        return num;
    }

}
