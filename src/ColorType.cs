/// <summary>
/// Colour of the battle timer.
/// </summary>
public enum ColorType
{
    green,
    yellow,
    red,
}
