/// <summary>
/// Gemstone sizes in battle.
/// </summary>
public enum GemstoneType
{
    One,
    Two,
    Three,
}
