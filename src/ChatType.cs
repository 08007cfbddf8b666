/// <summary>
/// Chat input mode. word and Privatechat are sent as c2s_chat.channel (0 world, 1 private, as
/// s2c_chat.channel reads them).
/// </summary>
public enum ChatType
{
    none = -1,
    word = 0,
    Privatechat = 1,
}
