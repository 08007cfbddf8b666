/// <summary>
/// Tabs of the rank list (wantstrong toggleid).
/// </summary>
public enum Ranklisttype
{
    currseasonbtn = 0,
    badgeshopbtn = 1,
}
