/// <summary>
/// Row ids of the sound table for the UI and battle cues (battle sounds 101..124 and music 900 are
/// other rows).
/// </summary>
public enum SOUND_ID
{
    SOUND_ID_BUTTONONCLICK = 1,
    SOUND_ID_OPENUI = 2,
    SOUND_ID_CLOSEUI = 3,
    SOUND_ID_STARTDOWN = 4,
    SOUND_ID_ONETWOTHREE = 5,
    SOUND_ID_Turn = 6,
    SOUND_ID_CreateBuff = 7,
    SOUND_ID_GEMSTONE = 8,
    SOUND_ID_RESURRECTION = 9,
}
