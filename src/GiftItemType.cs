/// <summary>
/// Reward kinds of the total-recharge gifts (numbered as eRewardType).
/// </summary>
public enum GiftItemType
{
    GiftItemType_GOLD = 1,
    GiftItemType_DIAMOND = 2,
    GiftItemType_MATERIAL = 3,
    GiftItemType_BLUE_MATERIAL = 4,
    GiftItemType_FITTING = 5,
    GiftItemType_CARIANT = 6,
}
