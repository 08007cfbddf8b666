/// <summary>
/// Prompt box kinds as the callers pass them to PromptboxCtrl.SetData: 0 too few diamonds, 1 too
/// little gold, 2 car, 3 gold shop, 5 rank up, 6 parts, 8 component.
/// </summary>
public enum PromptboxType
{
    diamond = 0,
    gold = 1,
    Carbutsure = 2,
    Goldbutsure = 3,
    BuyWeekCard = 4,
    DanPromote = 5,
    PartsShop = 6,
    Material = 7,
    Component = 8,
    NoGem = diamond,
    WeekCardBuy = BuyWeekCard,
}
