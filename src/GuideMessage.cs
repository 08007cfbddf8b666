/*
 * Routes server battle messages to the game logic and the guidance UI through one eagerly created
 * shared instance. Most handlers pass message fields straight on. The instance also keeps the
 * latest gemstone array, a skill config cached by the last skill id, and a hurt value that other
 * code sets and reads.
 */
using UnityEngine;

public class GuideMessage
{
    private static readonly GuideMessage s_Insance = new GuideMessage();

	private int lastskillId;
	private SkillConfig skillConfig;
	private int hurtValue;
	
	/// <summary>
	/// 获取实例
	/// </summary>
	public static GuideMessage Instance
	{
		get
		{
			return s_Insance;
		}
	}
	public gemstonedata[] AllStones {get;set;}
	
	/// <summary>
	/// A null or empty array is ignored, so the previous stones stay stored and the manager is not
	/// updated.
	/// </summary>
	public void RefreshGemstone(gemstonedata[] lst)
	{
		if (lst == null || lst.Length == 0)
			return;
		AllStones = lst;
		GemstoneManager.Instance().UpdateGemstoneLst(lst, 0);
	}
	
	public void DealBlood(ZalviTix.s2c_updateblood msg)
	{
		CoreGame.Instance.GameLogicInstance.UpdateCarLiftData(msg.taget_userid,msg.vauleHp,msg.valueMp,msg.isBuff,0);
	}
	
	public void UseSkill(ZalviTix.s2c_syn_release_skill msg)
	{
		CoreGame.Instance.GameLogicInstance.UseSkill( msg.userid,msg.skillid,msg.slotid);
	}

	public void BeAttack(ZalviTix.s2c_syn_beattack msg)
	{
		CoreGame.Instance.GameLogicInstance.BeAttack(msg.userid, msg.skillid);
		
		UIGuidanceMgr.Instance.OnSkillBeAttack(msg);
	}
	
	public void Die(int playerid)
	{
		// The car is marked dead in game logic before the guidance UI hears of it.
		CoreGame.Instance.GameLogicInstance.CarDie(playerid );
		UIGuidanceMgr.Instance.OnTargetDie(playerid);
	}

	public void DeleteStone(int stoneid ) 
	{

	}
	
	public void OnEatBlueGemstone(int _skillId1,int valueMp)
	{
		// Looks up the skill config only when the skill id differs from the last call, and reuses
		// the cached one otherwise.
		if (lastskillId != _skillId1) {
            skillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(_skillId1);
            lastskillId=_skillId1;
		}
        if (skillConfig != null && valueMp >= skillConfig.cdtime) {
        }

	}
	
	public void OnEatGemstoneExp(int level)
	{
		UIGuidanceMgr.Instance.OnGemstoneExpFinish(level);
	}
	
	public void OnEatTreasureBox(int userid,int Id)
	{
		CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(userid);
		
		// With no car for this user nothing happens, not even the refresh removal.
		if (car != null)
        {
			if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(userid) )
			{
				// A -1 result means there is no mapping, so the box id itself is used as the
				// config key.
				int kfd = UIGuidanceMgr.Instance.getresourceid(Id);
				if (kfd == -1)
					kfd = Id;
				
				TreasureBoxConfigData  skill  =  SingletonTable<TreasureBoxConfigManager>.Instance.GetItem(kfd);
				car.m_CarSkillOperationMgr.SetSkillId3(skill.skillid);
				UISingleton<BattleCtrl>.Instance.OnPlayEatBoxSkill(skill.skillid);
				UIGuidanceMgr.Instance.OnEatTreasureBox();
			}			
			// Runs for any user whose car exists, not only the local player.
			UIGuidanceMgr.Instance.SetRefreshRemove(Id);
        }
	}
	
	public void OnSkillUpgrade( ) 
	{
	}
	
	public void OnReleaseSkillsFinish(int source_userid)
	{
		UIGuidanceMgr.Instance.OnReleaseSkillsFinish(source_userid);		
	}
	
	public void SetHurtValue(int value)
	{
		hurtValue = value;
	}
	
	public int SkillHurtValue()
	{
		return hurtValue;
	}
}
