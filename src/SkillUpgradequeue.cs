using System.Collections.Generic;

/// <summary>
/// The skill choices a car is offered as it levels up in the guided battle: the "level" table's
/// skills (comma-separated ids) of each grade, until that grade's choice has been made.
/// </summary>
public class SkillUpgradequeue
{
    private static SkillUpgradequeue s_Instance;

    public static SkillUpgradequeue Instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new SkillUpgradequeue();
            return s_Instance;
        }
    }

    /// <summary>
    /// The grade whose choice was sent last.
    /// </summary>
    public int currgrade;

    private readonly HashSet<int> m_Chosen = new HashSet<int>();

    public void RemoveOpenUpgrade(int grade)
    {
        m_Chosen.Add(grade);
    }

    /// <summary>
    /// The skill ids offered at grade, or null when there is nothing (left) to choose.
    /// </summary>
    public int[] GetNextSkill(int grade)
    {
        if (m_Chosen.Contains(grade))
            return null;
        LevelData data = SingletonTable<LevelDataManager>.Instance.GetItem(grade);
        if (data == null || string.IsNullOrEmpty(data.skills))
            return null;
        string[] ids = data.skills.Split(',');
        int[] skills = new int[ids.Length];
        for (int i = 0; i < ids.Length; i++)
            skills[i] = int.Parse(ids[i]);
        return skills;
    }
}
