/// <summary>
/// Steering control kind.
/// </summary>
public enum OperationType
{
    Joystick = 0,
}
