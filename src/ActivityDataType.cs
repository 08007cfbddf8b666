/// <summary>
/// Row ids of the activity table.
/// </summary>
public enum ActivityDataType
{
    ActivityDataType_DoubleGoldMatch = 1,
    ActivityDataType_SpecialDayTask = 2,
    ActivityDataType_MedalExchange = 3,
    ActivityDataType_MarketDiscount = 4,
    ActivityDataType_DailyCharge = 5,
}
