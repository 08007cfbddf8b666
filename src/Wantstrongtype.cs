/// <summary>
/// Tabs of the want-strong window.
/// </summary>
public enum Wantstrongtype
{
    wantstrongbtn,
    levelupbtn,
    carbtn,
    combtn,
    fittbtn,
    goldbtn,
}
