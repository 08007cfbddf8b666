/// <summary>
/// Kinds of floating numbers over a car.
/// </summary>
public enum defineNumberIconName
{
    enum_NumberIconName_HEALTH = 0,
    enum_NumberIconName_HEALTH_UP = 1,
    enum_NumberIconName_HEALTH_DOWN = 2,
}
