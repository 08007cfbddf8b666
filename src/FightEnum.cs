/// <summary>
/// Battle constants compared with the ints of the battle data.
/// </summary>
public static class FightEnum
{
    /// <summary>
    /// A car's ai field: 0 means a player drives it.
    /// </summary>
    public static class ECarAIType
    {
        public const int eCarAiType_Invalid = 0;
    }
}
