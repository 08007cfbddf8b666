/// <summary>
/// Release channel; its name is part of the force-update file name.
/// </summary>
public enum EchannelType
{
    GuoPan,
    YYB,
}
