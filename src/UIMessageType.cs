/// <summary>
/// Buttons the message box shows.
/// </summary>
public enum UIMessageType
{
    none = 0,
    OKBtn = 1,
    Ok_CanelBtn = 2,
}
