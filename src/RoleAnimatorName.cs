/// <summary>
/// Animator state names of the driver, used by name.
/// </summary>
public enum RoleAnimatorName
{
    Initial,
    Forerake,
    Hypsokinesis,
    Left,
    LeftHoming,
    Right,
    RightHoming,
    Sloshing,
}
