/// <summary>
/// States of the driver's state machine.
/// </summary>
public enum RoleState
{
    Initial,
    Forerake,
    Hypsokinesis,
    Left,
    Right,
    Sloshing,
}
