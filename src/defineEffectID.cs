/// <summary>
/// Row ids of the effect table.
/// </summary>
public enum defineEffectID
{
    enum_effectid_HIT_SPARK = 1,
}
