/// <summary>
/// Reward kinds of the daily first recharge (numbered as eRewardType).
/// </summary>
public enum RewardType
{
    EM_KIND_GOLD = 1,
    EM_KIND_DIAMOND = 2,
    EM_KIND_ITEM = 3,
    EM_KIND_CARD = 4,
    EM_KIND_FITTING = 5,
    EM_KIND_ITEM_BUMPERCAR = 6,
}
