/// <summary>
/// State of the daily first-recharge reward.
/// </summary>
public enum LevelReward
{
    CANNOT_RECEIVE = 0,
    CAN_RECIVE = 1,
}
