/// <summary>
/// Bits of the friends red-dot mask.
/// </summary>
public enum FirendRedDotType
{
    friendaudit = 1,
}
