/// <summary>
/// Holds one car's per-level values for levels 1 to 30 in fields lv1 through lv30, plus an id and
/// description text. Key() returns id, the value BumperCarMpManager.getNum looks up before choosing
/// the lv field that matches the requested level.
/// </summary>
public class BumperCarMpData : ITableItem
{
    public int id;
    public string dscr;
    public int lv1;
    public int lv2;
    public int lv3;
    public int lv4;
    public int lv5;
    public int lv6;
    public int lv7;
    public int lv8;
    public int lv9;
    public int lv10;
    public int lv11;
    public int lv12;
    public int lv13;
    public int lv14;
    public int lv15;
    public int lv16;
    public int lv17;
    public int lv18;
    public int lv19;
    public int lv20;
    public int lv21;
    public int lv22;
    public int lv23;
    public int lv24;
    public int lv25;
    public int lv26;
    public int lv27;
    public int lv28;
    public int lv29;
    public int lv30;
    public int Key()
    {
        return id;
    }
}
