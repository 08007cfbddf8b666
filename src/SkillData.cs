/*
 * Describes skill rows from the "skill" table, keyed by ID, covering upgrade materials and cost,
 * targeting, cooldown, damage and effect ids. The manager adds one lookup that matches a row on
 * both ID and level, scanning the whole table on each call instead of using the key.
 */
using UnityEngine;
public class SkillConfig : ITableItem
{
	public int ID;          //唯一ID
	public string name;        //名字
	public string dscr;        //描述
	public int level;       //技能等级
	public int nextlevel;       //下一级技能ID
	public string materialA;        //材料1
	public string materialB;        //材料2
	public string materialC;        //材料3
	public int gold;        //升级金币
	public int type;        //技能类型
	public int targettype;      //目标类型
	public int AIM;       //瞄准开关
	public int attackcount;       //连击数
	public int attackrangetype;     //攻击范围类型
	public int costmp;      //消耗能量
	public int cdtime;      //CD时间
	public int distance;        //距离
    public int damagerange;     //伤害范围
	public float damage;        //伤害
    public int buff;            //BuffID
	public string icon;     //图标
	public int effect1;     //特效1
	public int effect2;     //特效2
	public int effect3;     //特效3
	public int sound;       //音效
    public int effecttype;     //特效类型
	public string iconxiao;     //技能图标 

	public int Key() { return ID; }
}

public class SkillConfigManager : TableManager<SkillConfig, SkillConfigManager>
{
	public override string TableName() { return "skill"; }

    /// <summary>
    /// Linear scan over GetAllItem that returns the first row with both ID equal to skillId and
    /// level equal to level; a row whose ID matches but whose level differs is skipped, and null
    /// comes back when nothing matches both.
    /// </summary>
    public SkillConfig GetItemByLevel(int skillId, int level)
    {
        SkillConfig[] items = GetAllItem();
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].ID == skillId && items[i].level == level)
            {
                return items[i];
            }
        }
        return null;
    }
}
