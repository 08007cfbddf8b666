/// <summary>
/// Driver voice kinds in battle.
/// </summary>
public enum SOUND_ROLE_TYPE
{
    SOUND_ROLE_TYPE_ATTACK,
    SOUND_ROLE_TYPE_BEATTACK,
    SOUND_ROLE_TYPE_KILL,
    SOUND_ROLE_TYPE_DIE,
}
