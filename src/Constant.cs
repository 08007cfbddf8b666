/// <summary>
/// Skill ids of the chapter (career) levels that CarSkillOperationMgr treats apart.
/// </summary>
public static class Constant
{
    public const int CHAPTER_SKILL_301 = 301;
    public const int CHAPTER_SKILL_305 = 305;
    public const int CHAPTER_SKILL_306 = 306;
    public const int CHAPTER_SKILL_307 = 307;
    public const int CHAPTER_SKILL_308 = 308;
    public const int CHAPTER_SKILL_309 = 309;
    public const int CHAPTER_SKILL_90002 = 90002;
}
