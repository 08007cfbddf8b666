/// <summary>
/// Row ids of the activity table.
/// </summary>
public enum ActivityDataType
{
    ActivityDataType_DoubleGoldMatch = 11,
    ActivityDataType_SpecialDayTask = 14,
    ActivityDataType_MedalExchange = 13,
    ActivityDataType_MarketDiscount = 12,
    ActivityDataType_DailyCharge = 9,
}
