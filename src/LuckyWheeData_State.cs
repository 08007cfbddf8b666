/// <summary>
/// State of an achievement: not finished, finished but not collected, collected.
/// </summary>
public enum LuckyWheeData_State
{
    LuckyWheeData_State_NOT_FINISH = 0,
    LuckyWheeData_State_GETED_NOT_GOT = 1,
    LuckyWheeData_State_GOT_ITEM = 2,
}
