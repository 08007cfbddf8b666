/// <summary>
/// Effects every car preloads by name (CarEventLogic loads values 0..7). The code names only
/// effect_boom and effect_chixiangzi; the other six names are not in it.
/// </summary>
public enum LoadEffectType
{
    effect_boom = 0,
    effect_chixiangzi = 1,
    effect_2 = 2,
    effect_3 = 3,
    effect_4 = 4,
    effect_5 = 5,
    effect_6 = 6,
    effect_7 = 7,
}
