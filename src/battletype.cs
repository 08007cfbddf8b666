/// <summary>
/// Battle modes as the match and room requests send them and the server's roomtype returns them.
/// </summary>
public enum battletype
{
    BATTLETYPE_LIMIT = 0,
    BATTLETYPE_TEAM = 1,
    BATTLETYPE_ENTERTAINMENT = 2,
    BATTLETYPE_TWO = 3,
    BATTLETYPE_SINGLE = 4,
    BATTLETYPE_GOLDMODE = 5,
    BATTLETYPE_PRIMARY = 6,
    BATTLETYPE_CareerMode = 7,
    BATTLETYPE_GUIDEMODE = 8,
    NONE = -1,
}
