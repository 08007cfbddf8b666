/*
 * Holds one car's state for a battle: SetBattleCarLst fills it from a battledata record, and
 * SetBattleCarEntity and DeleteCarEntity tie it to, and later remove, the car's scene object.
 */
using UnityEngine;


///
/// 战斗玩家当前数据信息
/// 
public class BattleCarData {
	//玩家ID
	public int playerid;

	public int carid;

	//是否是机器人
	public int ai;

	//玩家名字长度
	public uint usernamelength;

	//玩家名字
	public string username;

	//坐标X
	public float pos_x;

	//坐标Z
	public float pos_z;

	//欧拉角
	public int angle;

	//车子归属
	public int ownerid;

	//角色ID
	public int roleid;

	//引擎ID
	public int engineid;

	//装饰ID
	public int ballonid;

	//加速ID
	public int accelerateid;

	//装饰ID
	public int decorateid;

	//特效
	public int headdressid;

	//队伍
	public int team;

	//玩家生命
	public int hp;

	//玩家蓝
	public int mp;

	//玩家生命
	public int maxhp;

	//玩家蓝
	public int maxmp;

	//速度
	public int maxspeed;

	//经验
	public int exp;

	//等级
	public int level;

	//冲刺
	public int SprintRange;

	//击中范围
	public int BulletHurtRange;

	//技能范围
	public int SkillAttackRange;
	
	//技能释放时间
	public float SkillCDTime;

	public uint cnt;

	public int[] skills; //技能1 - 3

	//玩家战斗战车实例
	public GameObject entity;
    
    public int _resurrectionCount; //车子复活次数
    
     
    public int basespeed; //速度

	public void SetBattleCarEntity(GameObject obj)
	{
		entity = obj;
	}
    
	/// <summary>
	/// Expects entity to be set. It deactivates and destroys the object at once, then clears the
	/// field so this record no longer refers to the destroyed object.
	/// </summary>
	public void DeleteCarEntity()
	{
		entity.SetActive (false);
		GameObject.DestroyImmediate(entity);
		entity = null;
	}
    
    /// <summary>
    /// Copies the record field by field. hp and mp start at the maximum values, so each call
    /// refills health and mana. item.speed goes into basespeed. maxspeed, cnt, usernamelength and
    /// _resurrectionCount are left unchanged.
    /// </summary>
    public void SetBattleCarLst(battledata item)
	{
		ai = item.ai;
           
		angle = item.angle;
           
		ballonid = item.ballonid;
           
		accelerateid = item.accelerateid;
    
		decorateid = item.decorateid;

		carid = item.carid;

		engineid = item.engineid;

		headdressid = item.headdressid;

		exp = item.exp;
		
		level = item.level;
           
		hp = item.maxhp;
           
		mp = item.maxmp;
           
		maxhp = item.maxhp;
           
		maxmp = item.maxmp;
         
		ownerid = item.ownerid;
           
		pos_x = item.pos_x;
           
		pos_z = item.pos_z;
           
		roleid = item.roleid;
           
		// Array assignment copies the reference, so this car and item share one skills array.
		skills = item.skills;
           
		basespeed = item.speed;
           
		team = item.team;
		 
		playerid = item.playerid;
           
		username = item.username;

		SprintRange = item.SprintRange;

		SkillCDTime = item.SkillCDTime;

		BulletHurtRange = item.BulletHurtRange;

		SkillAttackRange = item.SkillAttackRange;

	}
}
