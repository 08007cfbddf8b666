/// <summary>
/// Steering directions, passed as the int sign of CarOperationMgr.OnRotateCarOperation (-1 left,
/// 1 right, as BattleCtrl passes them).
/// </summary>
public static class DirectionType
{
    public const int Left = -1;
    public const int Right = 1;
}
