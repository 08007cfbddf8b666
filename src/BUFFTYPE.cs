/// <summary>
/// Buff ids of the buff table.
/// </summary>
public enum BUFFTYPE
{
    BUFFTYPE_DIZZINESS = 1,
    BUFFTYPE_CHAOS = 2,
    BUFFTYPE_IMMOBILIZED = 3,
    BUFFTYPE_ROTATESKILL = 4,
    BUFFTYPE_ADDSPEED = 5,
    BUFFTYPE_MINUSSPEED = 6,
}
