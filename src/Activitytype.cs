/// <summary>
/// Activity tabs, in the order UIActivityView lists them (wantstrong toggleid).
/// </summary>
public enum Activitytype
{
    luckybox = 0,
    growupgood = 1,
    singlerecharge = 2,
    paintredeggshell = 3,
    firstrecharge = 4,
    unitaryrecharge = 5,
    giftsexchange = 6,
    growthfund = 7,
    unitarygifts = 8,
    totalrecharge = 9,
    dailyfirstrecharge = 10,
    doubleGoldContest = 11,
    shopDiscount = 12,
    limitExchange = 13,
    frenziedBattle = 14,
}
