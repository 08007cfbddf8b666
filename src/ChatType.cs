/// <summary>
/// Chat input mode.
/// </summary>
public enum ChatType
{
    none,
    word,
    Privatechat,
}
