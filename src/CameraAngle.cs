/// <summary>
/// Battle camera angle; saved as 0 (low) or 1 (high).
/// </summary>
public enum CameraAngle
{
    low = 0,
    high = 1,
}
