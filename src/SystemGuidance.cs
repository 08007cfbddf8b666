/*
 * Loads the tutorial guidance table, whose rows are addressed by a step and child-step pair, and
 * answers lookups over it. The manager caches the full row array once and, during construction,
 * builds a step-to-child-steps index and the highest step. The other methods scan the cached array
 * linearly: one finds a row by step pair, and the rest return maxima of ID or step. Any of them
 * can refill the cache if it is still null, but the constructor already fills it.
 */
using System.Collections.Generic;
public class SystemGuidance : ITableItem
{
	public int ID;          //唯一ID
	public int level;       //首次触发关卡
	public int step;        //某关卡步骤
	public int childstep;       //子步骤
	public int nextstep;        //下一步骤
	public int nextchildstep;       //下一子步骤
	public int systemId;        //界面ID，决定了箭头出现在哪个界面
	public string btnname;      //控件名称名称___名称___等 多个节点时，___中间分开写
	public int childIndex;      //子序列，用于暂存
	public float delayTime;     //延迟时间
	public int type;        //触发类型
	public string dialog;       //对话ID
	public int constraint;      //限制条件
	public int savestep;        //本步记录
	public float dialog_x;      //对话X
	public float dialog_y;      //对话Y
	public int allregion;       //全屏遮罩

	public int Key() { return ID; }
}

public class SystemGuidanceManager : TableManager<SystemGuidance, SystemGuidanceManager>
{
    /// <summary>
    /// Cached result of GetAllItem; filled in the constructor by SetStepLst, so later null checks
    /// are only a fallback.
    /// </summary>
    private SystemGuidance[] allItems = null;
    /// <summary>
    /// Highest step seen while building the index; stays 0 if the table is empty or every step is
    /// below zero.
    /// </summary>
    public int maxguidestep = 0;
    /// <summary>
    /// Maps each step to its child steps in table order, duplicates included.
    /// </summary>
    Dictionary<int, List<int>> stepdic = new Dictionary<int, List<int>>();
    /// <summary>
    /// Builds the index inside the constructor, so GetAllItem must already return a non-null array
    /// here or the Length access in SetStepLst throws.
    /// </summary>
    public SystemGuidanceManager():base()
    {
        SetStepLst();
    }
    public override string TableName() { return "SystemGuidance"; }
    /// <summary>
    /// Returns the first cached row matching both step and childstep, or null when the pair is
    /// absent.
    /// </summary>
    public SystemGuidance GetData(int step, int childstep)
    {
        if (allItems == null)
        {
            allItems = GetAllItem();
        }
        for (int i = 0; i < allItems.Length; ++i)
        {
            if (allItems[i].step == step && allItems[i].childstep == childstep)
            {
                return allItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Groups rows by step. For example, rows (step 1, child 1), (1, 2) and (2, 1) give {1: [1, 2],
    /// 2: [1]} and a maxguidestep of 2. It appends to the existing lists, so calling it twice would
    /// duplicate every entry.
    /// </summary>
    private void SetStepLst()
    {
        if (allItems == null)
        {
            allItems = GetAllItem();
        }
        for (int i = 0; i < allItems.Length; ++i)
        {
            if (stepdic.ContainsKey(allItems[i].step))
            {
                stepdic[allItems[i].step].Add(allItems[i].childstep);
            }
            else
            {
                List<int> chirendstep = new List<int>();
                chirendstep.Add(allItems[i].childstep);
                stepdic.Add(allItems[i].step, chirendstep);
            }
            if (maxguidestep <= allItems[i].step)
            {
                maxguidestep = allItems[i].step;
            }
        }
    }

    /// <summary>
    /// Returns the stored list itself rather than a copy, so changes made by callers alter the
    /// index; null for an unknown step.
    /// </summary>
    public List<int> GetChildSteps(int step)
    {
        if (stepdic.ContainsKey(step))
        {
            return stepdic[step];
        }
        return null;
    }

    /// <summary>
    /// Returns the largest ID among rows with the given level, or 0 when no row has that level or
    /// all of their IDs are 0 or below.
    /// </summary>
    public int GetLastIDByLevel(int level)
    {
        if (allItems == null)
        {
            allItems = GetAllItem();
        }
        int levelid = 0;
        for (int i = 0; i < allItems.Length; ++i)
        {
            if (allItems[i].level == level)
            {
                if (allItems[i].ID > levelid)
                {
                    levelid = allItems[i].ID;
                }
            }
        }
        return levelid;
    }

    /// <summary>
    /// Recomputes the same value as maxguidestep from the cached rows, with 0 as the floor.
    /// </summary>
    public int GetMaxStep()
    {
        if (allItems == null)
        {
            allItems = GetAllItem();
        }
        int step = 0;
        for (int i = 0; i < allItems.Length; ++i)
        {
            if (step <= allItems[i].step)
            {
                step = allItems[i].step;
            }
        }
        return step;
    }

    /// <summary>
    /// Returns the largest row ID, with 0 as the floor; the local variable holds IDs despite its
    /// name.
    /// </summary>
    public int GetMaxID()
    {
        if (allItems == null)
        {
            allItems = GetAllItem();
        }
        int step = 0;
        for (int i = 0; i < allItems.Length; ++i)
        {
            if (step <= allItems[i].ID)
            {
                step = allItems[i].ID;
            }
        }
        return step;
    }
}
