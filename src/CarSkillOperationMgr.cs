/*
 * Drives one car's skills on the client. Skill releases go out through
 * ZalviTix.NetRequest.Send_Release_Skill_Msg with a slot number: 0 for m_SkillId1, 1 for each
 * queued skill, 2 for m_SkillId3 and 3 for the self-blast id. OnReceiveReleaseSkill then reacts to
 * each released skill with sound, effects and BattleCtrl cooldowns, and for slots 1 and 2 it
 * spawns a CarSkillAttackObj that calls back into UpdateAttackCount. UpdateAttackCount either runs
 * an immediate range check or spawns a bullet or zone component, chosen by skillConfig.type. Hits
 * come back through OnDetectionCallBack and end in Send_Attack_Msg. OnUpdate must be called every
 * frame so the slot-1 queue is sent one skill at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarSkillOperationMgr
{
	/// <summary>
	/// Passed down to the attack components and range checks. Only skill3 makes
	/// OnAchieveAttackRange and OnAchieveDamageRange read distances from the skill config; every
	/// other value uses the car's own SkillAttackRange or BulletHurtRange.
	/// </summary>
	public enum skill2or3
    {
        skill2,
        skill3,
        CaptainSkill,
        generalAttack1,
    }

    public enum skillbeattack
    {
        none,
        chaos,
        dizziness,//麻痹
    }

    /// <summary>
    /// OnReleaseSelfBlastSkill sends m_ReleaseSBlastSkill on slot 3. OnReceiveReleaseSkill tells
    /// the two ids apart on that slot: the release id locks the car's operation, and the attack id
    /// runs the area hit in OnSelfBlastAttack.
    /// </summary>
    public int m_ReleaseSBlastSkill = 90001;
    public int m_AttackSBlastSkill = 900010;

    /// <summary>
    /// Ids sent on slot 1 by OnReleaseSkill2, in insertion order. The constructor seeds it with
    /// m_SkillId2, and SetAddSkills appends more.
    /// </summary>
    private List<int> _OwnSkills = new List<int>();
    /// <summary>
    /// Time.time values before which OnReleaseNormalSkill and OnReleaseSkill return without sending
    /// anything.
    /// </summary>
    private float _WaitMomentCDTime;
    private float _SpecialSkillCDTime;
    /// <summary>
    /// Cached on the first successful lookup and never reloaded, so a later change of m_SkillId2
    /// keeps the old cooldown length.
    /// </summary>
    SkillConfig _SpecialskillConfig;
    SkillConfig _MomentSkillConfig;
    /// <summary>
    /// Seconds per attack count between queued slot-1 sends; for example, an attackcount of 3 gives
    /// 0.2 * 3 = 0.6 seconds.
    /// </summary>
    private float _AttackTime = 0.2f;
    /// <summary>
    /// Filled by SetSkillDistance and keyed by skill id; read through GetAttackDistanceSkill and
    /// GetDamageRangeSkill.
    /// </summary>
    private Dictionary<int, int> _AttackDistanceDic = new Dictionary<int, int>();
    private Dictionary<int, int> _DamageRangeDic = new Dictionary<int, int>();

    /// <summary>
    /// Null until LoadCarAssetCallBack instantiates the rotate-skill asset; from then on it is
    /// ticked by OnUpdate and re-initialised on each type-2 skill.
    /// </summary>
    private RotateSkillDetection m_RotateSkill;

    public int playerId { get; private set; }
    public int m_SkillId1 { get; private set; }
    public int m_SkillId2;
    public int m_SkillId3;

    private float m_AttackDistance;

    // 开始攻击
    private bool bStartAttack;

    // 等待攻击时间
    private float waitAttackTime;
    // 攻击次数
    private int AttackCount;

    private GameObject CarGameObj;
    private CarEventLogic carEventLogic;

    /// <summary>
    /// Position in _OwnSkills of the next skill to send. It is reset to 0 by OnReleaseSkill and
    /// when the queue runs out.
    /// </summary>
    int index;

    /// <summary>
    /// True while the slot-1 queue is being sent; OnUpdate polls it.
    /// </summary>
    bool bReleaseSkill;
	/********************************
     * 
     * init
     * 
     * *****************************/
    public CarSkillOperationMgr(CarEventLogic _carEventLogic, int[] _skills, int _playerId)
    {
        // CarData.entity is captured once here and used as the origin of every spawn and range
        // check, so it must already exist when this manager is built.
        carEventLogic = _carEventLogic;
        CarGameObj = _carEventLogic.CarData.entity;

        this.playerId = _playerId;

        // With fewer than two ids, m_SkillId1 and m_SkillId2 stay 0 and SetAddSkills still queues
        // 0. SetSkillDistance walks every entry regardless, so for {101, 201, 301} only 101 and
        // 201 become slot ids, but all three whose configs exist get range entries.
        if (_skills.Length > 1)
        {
            m_SkillId1 = _skills[0];
            m_SkillId2 = _skills[1];
        }

        SetSkillDistance(_skills);
        SetAddSkills(m_SkillId2);

        bStartAttack = false;
    }

    public void SetAddSkills(int _skillId)
    {
        // There is no duplicate check, so an id added twice is sent twice on each release.
        _OwnSkills.Add(_skillId);
    }

    public void SetSkillId3(int _skillId)
    {
        // Stored only. OnReleaseSkill3 sends it while it is non-zero, and the received slot-2
        // release sets it back to 0, so each value is used once.
        m_SkillId3 = _skillId;
    }
    /********************************
     * 
     * UpdateMgr
     * 
     * *****************************/
    public void OnUpdate()
    {
        // waitAttackTime is already in the past when a run starts, so the first queued skill goes
        // out on the next update after OnReleaseSkill. OnReleaseSkill2 then sets the next wait or
        // ends the run.
        if (bReleaseSkill)
        {
            if (Time.time > waitAttackTime)
            {
                OnReleaseSkill2();
            }
        }

        // Ticked every frame once the asset has loaded.
        if (m_RotateSkill != null)
        {
            m_RotateSkill.OnUpdate();
        }
    }

    public void OnReleaseSkill() 
    {
        // This is a local cooldown check made before the queue starts.
        if (Time.time < _SpecialSkillCDTime)
        {
            return;
        }

        if (_SpecialskillConfig == null)
        {
            _SpecialskillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(m_SkillId2);
        }

        // If the config lookup fails, no cooldown is set: the queue still starts and later calls
        // are never held back.
        if (_SpecialskillConfig != null)
        {
            _SpecialSkillCDTime = Time.time + _SpecialskillConfig.cdtime;
        }

        // Resetting index means a release while a run is still going (possible when cdtime is
        // shorter than the queue) starts again from the first skill.
        bReleaseSkill = true;
        index = 0;
    }

    /**
     * on release normal skill
     * */
    public void OnReleaseNormalSkill()
    {
        // Same cooldown pattern as OnReleaseSkill, using the slot-0 skill config. The cooldown
        // starts when the request is sent, not when the release comes back.
        if (Time.time < _WaitMomentCDTime)
        {
            return;
        }

        if (_MomentSkillConfig == null)
        {
            _MomentSkillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(m_SkillId1);
        }

        if (_MomentSkillConfig != null)
        {
            _WaitMomentCDTime = Time.time + _MomentSkillConfig.cdtime;
        }

        // Slot 0 marks this as the normal skill for OnReceiveReleaseSkill.
        ZalviTix.NetRequest.Send_Release_Skill_Msg(playerId, m_SkillId1, 0);
    }

    /**
     * self-blast skill
     * */
    public void OnReleaseSelfBlastSkill()
    {
        // Unlike slots 0 and 1, there is no local cooldown here, so every call sends a request.
        ZalviTix.NetRequest.Send_Release_Skill_Msg(playerId, m_ReleaseSBlastSkill, 3);
    }

    public void OnReleaseSkill3()
    {
        // 0 means no third skill is held, including right after a slot-2 release has been
        // received.
        if (m_SkillId3 == 0)
        {
            return;
        }
        // Slot 2 routes the reply to the third-skill branch of OnReceiveReleaseSkill.
        ZalviTix.NetRequest.Send_Release_Skill_Msg(playerId, m_SkillId3, 2);
    }

    /**
    * OnReceiveReleaseSkill
    * */
    public void OnReceiveReleaseSkill(int skillId, int slotid)
    {
        // Runs for any car's release. Comparing playerId with the client player decides whether UI
        // cooldowns change. An unknown skill id drops everything, including the UI refresh.
        SkillConfig skillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(skillId);
        if (skillConfig == null)
            return;

        SoundTools.PlaySound((SOUND_ID)skillConfig.sound);
        //  button cd refresh 
        if (slotid == 0)
        {
            // on release skill
            carEventLogic.m_CarBehaviour.m_CarOperationMgr.SetMomentMove();  // 瞬移
            OnPlaySkill1Effect(skillConfig.effect1, 45 * Time.deltaTime);

            // Only the local player's button cooldown is refreshed; remote cars still play the
            // move and effect.
            if (playerId == CoreGame.Instance.ClientPlayerInstance.playerID)
            {
                UISingleton<BattleCtrl>.Instance.SetMomentCDTime(skillConfig.cdtime);
            }
        }
        else if (slotid == 1)
        {
            // These four chapter skills get neither the effect nor hit detection here, but they
            // still refresh the special-skill cooldown below.
            if (skillId != Constant.CHAPTER_SKILL_301 && skillId != Constant.CHAPTER_SKILL_305 && skillId != Constant.CHAPTER_SKILL_307
                && skillId != Constant.CHAPTER_SKILL_308)
            {
                OnPlaySkillEffect(skillConfig.effect1, 2f);
                //-----------skill Detecion
                OnCarSkillAttackObj(skillConfig, skill2or3.skill2);
            }

            if (playerId == CoreGame.Instance.ClientPlayerInstance.playerID)
            {
                UISingleton<BattleCtrl>.Instance.SetSpecialSkillCDTime(skillConfig.cdtime);
            }

        }
        else if (slotid == 2)
        {
            // The third-skill button is finished only for the local player's release.
            if (playerId == CoreGame.Instance.ClientPlayerInstance.playerID)
            {
                UISingleton<BattleCtrl>.Instance.OnReleaseSkill3Finish();
            }

            // Ids 306 and 309 go to the battle traps with the caster's id. Id 90002 gets nothing
            // from this chain, and any other id, except the four excluded ones, spawns a hit check
            // using skill3 ranges.
            if (skillId == Constant.CHAPTER_SKILL_306)
            {
                CoreGame.Instance.GameLogicInstance._battletraps.ReceiveSepaTakrawData(playerId);
            }
            else if (skillId == Constant.CHAPTER_SKILL_309)
            {
                CoreGame.Instance.GameLogicInstance._battletraps.ReceiveGroundBallData(playerId);
            }
            else if (skillId != Constant.CHAPTER_SKILL_90002)
            {
                if (skillId != Constant.CHAPTER_SKILL_301 && skillId != Constant.CHAPTER_SKILL_305 && skillId != Constant.CHAPTER_SKILL_307 && skillId != Constant.CHAPTER_SKILL_308)
                {
                    OnPlaySkillEffect(skillConfig.effect1, 2f);
                    //-----------skill Detecion
                    OnCarSkillAttackObj(skillConfig, skill2or3.skill3);
                }
            }

            // This check is separate from the chain above, so an id such as 15001 both spawns a
            // hit check and triggers the move.
            if (skillId > 10000 && skillId < 20000)
            {
                carEventLogic.m_CarBehaviour.m_CarOperationMgr.SetMomentMove();  // 瞬移
            }

            // Cleared for remote cars too, so OnReleaseSkill3 sends nothing until SetSkillId3 is
            // called again.
            m_SkillId3 = 0;
        }
        else if (slotid == 3)
        {
            // self-bolst
            if (skillId == m_ReleaseSBlastSkill)
            {
                // Operation is switched off here; nothing in this class switches it back on.
                // Slot-3 ids other than the two self-blast ids are ignored.
                carEventLogic.m_CarBehaviour.m_CarOperationMgr.SetCanOperation(false);
                OnPlaySkillEffect(skillConfig.effect1, 2f);
            }
            else if (skillId == m_AttackSBlastSkill)
            {
                OnSelfBlastAttack(skillConfig);
            }
        }
    }

    public void OnReceiveBeattack(int skillId)
    {
        // The log line is written only when the local player is the one hit.
        if (playerId == CoreGame.Instance.ClientPlayerInstance.playerID)
        {
            ClientLog.Instance.LogError("Beattack  ---- playerId = " + playerId + " ---- skillId = " + skillId);
        }

        SkillConfig skillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(skillId);
        if (skillConfig == null)
            return;

        // effect3 is the hit effect of the attacking skill, played on this car for 2 seconds.
        OnPlaySkillEffect(skillConfig.effect3, 2f);
    }

    public void OnPlaySkill1Effect(int effectId, float time)
    {

        EffectData effect = SingletonTable<EffectDataManager>.Instance.GetItem(effectId);
        if (effect == null)
        {
            return;
        }


        // The skill's effect entry must still exist, because of the early return above, even when
        // an accelerate fitting's model name replaces it.
        if (carEventLogic.CarData.accelerateid != 0)  // 装备加速特效
        {
            FittingData fd = SingletonTable<FittingDataManager>.Instance.GetItem(carEventLogic.CarData.accelerateid);
            carEventLogic.PlayEffect(fd.modename, 2, true);
        }
        else
        {
            carEventLogic.PlayEffect(effect.ResourceName, 2, true);
        }

    }


    public void OnPlaySkillEffect(int effectId, float time)
    {
        // A missing effect id makes this return silently.
        EffectData effect = SingletonTable<EffectDataManager>.Instance.GetItem(effectId);
        if (effect == null)
        {
            return;
        }
        // Played at this car's entity transform for time seconds.
        EffectMgr.Instance().PlayBattleEffect(effect.ResourceName, carEventLogic.CarData.entity.transform, time);
    }



    /// <summary>
    /// OnCarSkillAttackObj
    /// </summary>
    /// <param name="skillConfig"></param>
    /// <param name="skilltype"></param>
    private void OnCarSkillAttackObj(SkillConfig skillConfig, skill2or3 skilltype)
    {
        // Spawned at the car's current position. The object reports back through
        // OnPlaySkillCallBack, which leads to UpdateAttackCount.
        GameObject go = new GameObject("_CarSkillAttackObj_");
        go.transform.position = CarGameObj.transform.position;
        CarSkillAttackObj cootie = go.AddComponent<CarSkillAttackObj>();

        cootie.Init(playerId, skillConfig, skilltype, OnPlaySkillCallBack, OnPlayEndCallBack);
    }

    /**
     * OnPlayEndCallBack
     * */
    private void OnPlayEndCallBack()
    {
    }


    /// <summary>
    /// 施法计数
    /// </summary>
    /// <param name="skillConfig"></param>
    private void OnPlaySkillCallBack(SkillConfig skillConfig, skill2or3 skilltype)
    {
        // Passes the skill and slot type straight to the type dispatch.
        UpdateAttackCount(skillConfig, skilltype);
    }



    /// <summary>
    /// 施法计数
    /// </summary>
    /// <param name="skillConfig"></param>
    private void UpdateAttackCount(SkillConfig skillConfig, skill2or3 skilltype)
    {
        // Type 0 checks for hits at once and type 2 drives the rotate skill. Types 1, 3 to 9 and
        // 31 to 34 spawn a component that does its own detection. Any other type, for example 10,
        // does nothing.
        if (skillConfig.type == 0)
        {
            OnNearAttack(skillConfig, skilltype);
        }
        else if (skillConfig.type == 1)
        {
            OnRemoteAttack(skillConfig, skilltype);
        }
        else if (skillConfig.type == 2)
        {
            InitRotateSkill(skillConfig, skilltype);
        }
        else if (skillConfig.type == 3)
        {
            OnFlywheelBullet(skillConfig, skilltype);
        }
        else if (skillConfig.type == 4)
        {
            OnBackRotationDartlike(skillConfig, skilltype);
        }
        else if (skillConfig.type == 5)
        {
            OnParabolaBullet(skillConfig, skilltype);
        }
        else if (skillConfig.type == 6)
        {
            OnRayphysicalzone(skillConfig,skilltype);
        }
        else if (skillConfig.type == 7)
        {
            OnShockwaveBullet(skillConfig, skilltype);
        }
        else if (skillConfig.type == 8)
        {
            OnNeardistancestorm(skillConfig, skilltype);
        }
        else if (skillConfig.type == 9)
        {
            OnQuickShockwaveBullet(skillConfig, skilltype);
        }
        else if (skillConfig.type == 31)
        {
            OnRainArrowsSkill(skillConfig, skilltype);
        }
        else if (skillConfig.type == 32)
        {
            OnIceCreamSkill(skillConfig, skilltype);
        }
        else if (skillConfig.type == 33)
        {
            OnHotDogSkill(skillConfig, skilltype);
        }
        else if (skillConfig.type == 34)
        {
            OnChipsSkillBullet(skillConfig, skilltype);
        }

    }

    /// <summary>
    /// 自爆攻击
    /// </summary>
    /// <param name="skillConfig"></param>
    private void OnSelfBlastAttack(SkillConfig skillConfig)
    {
        // GetAttackRangeTargets does not skip this car's own id, so the caster is in the list
        // whenever it is within skillConfig.distance of itself. With obj left null,
        // OnDetectionCallBack plays no effect and destroys nothing.
        if (skillConfig != null)
        {
            int[] attackRangeTargets = GetAttackRangeTargets(CarGameObj.transform.position, skillConfig, skill2or3.skill3);
            OnDetectionCallBack(skillConfig, attackRangeTargets);

            //--------player effect;
            EffectData effectData = SingletonTable<EffectDataManager>.Instance.GetItem(skillConfig.effect3);
            if (effectData != null && CarGameObj != null)
            {
                // The blast effect is placed at the car's world position for 3 seconds instead of
                // following its transform.
                EffectMgr.Instance().PlayBattleEffect(effectData.ResourceName, CarGameObj.transform.position, 3f);
            }
        }
    }


    /// <summary>
    /// OnRemoteAttack
    /// </summary>
    /// <param name="skillConfig"></param>
    /// <param name="skilltype"></param>
    private void OnRemoteAttack(SkillConfig skillConfig, skill2or3 skilltype)
    {
        // Type 1 uses BulletDetection, whose hits come back through OnDetectionCallBack.
        OnLaunchBullet(skillConfig, skilltype);
    }

    /// <summary>
    /// OnNearAttack 近身技能
    /// </summary>
    /// <param name="skillConfig"></param>
    /// <param name="skilltype"></param>
    private void OnNearAttack(SkillConfig skillConfig, skill2or3 skilltype)
    {
        // With attackrangetype 0, the first live car in range other than this one is taken. With
        // 1, every live car in range is taken, this one included. Any other value leaves the list
        // null and sends nothing.
        int[] playerIds = null;
        if (skillConfig.attackrangetype == 0)   //单体攻击
        {
            playerIds = GetAttackTarget(CarGameObj.transform.position, skillConfig, skilltype);
        }
        else if (skillConfig.attackrangetype == 1)	//  多体攻击
        {
            playerIds = GetAttackRangeTargets(CarGameObj.transform.position, skillConfig, skilltype);
        }

        if (playerIds != null && playerIds.Length > 0)
        {
            // GetAttackTarget returns {0} when nothing is in range, so a 0 in the first slot means
            // no target. For the multi-target list, only the first entry is checked.
            if (playerIds[0] != 0)
            {
                OnDetectionCallBack(skillConfig, playerIds);
            }
        }
    }

    private void OnShockwaveBullet(SkillConfig skillConfig, skill2or3 skilltype)
    {
        GameObject go = new GameObject("ShockwaveBullet");
        // Spawned 0.32 units above the car, like most of the bullet spawners below.
        go.transform.position = CarGameObj.transform.position + new Vector3(0, 0.32f, 0);
        ShockwaveBullet Shockwave = go.AddComponent<ShockwaveBullet>();

        Shockwave.Init(carEventLogic, CarGameObj.transform, skillConfig, skilltype, OnDartlikeCallBack);
    }

    private void OnQuickShockwaveBullet(SkillConfig skillConfig, skill2or3 skilltype)
    {
        GameObject go = new GameObject("QuickShockwaveBullet");
        go.transform.position = CarGameObj.transform.position + new Vector3(0, 0.32f, 0);
        QuickShockwaveBullet Shockwave = go.AddComponent<QuickShockwaveBullet>();

        Shockwave.Init(carEventLogic, CarGameObj.transform, skillConfig, skilltype, OnDartlikeCallBack);
    }

    private void OnNeardistancestorm(SkillConfig skillConfig, skill2or3 skilltype)
    {
        GameObject go = new GameObject("Neardistancestorm");
        go.transform.position = CarGameObj.transform.position + new Vector3(0, 0.32f, 0);
        Neardistancestorm Shockwave = go.AddComponent<Neardistancestorm>();

        Shockwave.Init(carEventLogic, CarGameObj.transform, skillConfig, skilltype, OnDartlikeCallBack);
    }

    /// <summary>
    /// OnRayphysicalzone 光线
    /// </summary>
    /// <param name="skillConfig"></param>
    /// <param name="skilltype"></param>
    private void OnRayphysicalzone(SkillConfig skillConfig, skill2or3 skilltype)
    {
        // No position is set here, so the object starts at the world origin; only the car
        // transform is handed to Init.
        GameObject go = new GameObject("Rayphysicalzone");
        Rayphysicalzone ray = go.AddComponent<Rayphysicalzone>();

        ray.Init(carEventLogic, CarGameObj.transform, skillConfig, skilltype, OnDartlikeCallBack);
    }

    private void OnParabolaBullet(SkillConfig skillConfig, skill2or3 skilltype)
    {
        GameObject go = new GameObject("ParabolaBullet");
        go.transform.position = CarGameObj.transform.position + new Vector3(0, 0.32f, 0);
        ParabolaBullet ray = go.AddComponent<ParabolaBullet>();

        // Its callback, OnParabolaBulletCallBack, has an empty body.
        ray.Init(carEventLogic, CarGameObj.transform, skillConfig, skilltype, OnParabolaBulletCallBack);
    }

    /// <summary>
    /// 抛物线
    /// </summary>
    private void OnParabolaBulletCallBack()
    {
    }

    private void OnFlywheelBullet(SkillConfig skillConfig, skill2or3 skilltype)
    {
        GameObject go = new GameObject("FlywheelBullet");
        go.transform.position = CarGameObj.transform.position + new Vector3(0, 0.32f, 0);
        FlywheelBullet Flywheel = go.AddComponent<FlywheelBullet>();

        // This spawner and the shockwave, storm and ray spawners pass OnDartlikeCallBack, whose
        // body is empty.
        Flywheel.Init(carEventLogic, CarGameObj.transform, skillConfig, skilltype, OnDartlikeCallBack);
    }

    private void OnBackRotationDartlike(SkillConfig skillConfig, skill2or3 skilltype)
    {
        GameObject go = new GameObject("BackRotationDartlike");
        go.transform.position = CarGameObj.transform.position + new Vector3(0, 0.32f, 0);
        BackRotationDartlike Dartlike = go.AddComponent<BackRotationDartlike>();

        Dartlike.Init(carEventLogic, CarGameObj.transform, skillConfig, skilltype, OnDartlikeCallBack);
    }

    /// <summary>
    /// 子弹类型飞镖
    /// </summary>
    /// <param name="skillConfig"></param>
    /// <param name="skilltype"></param>
    private void OnLaunchBullet(SkillConfig skillConfig, skill2or3 skilltype)
    {
        GameObject go = new GameObject("BulletDetection");
        go.transform.position = CarGameObj.transform.position + new Vector3(0, 0.32f, 0);
        BulletDetection cootie = go.AddComponent<BulletDetection>();

        // This is the only spawner that passes OnDetectionCallBack, so its hits come back here to
        // play effect3, destroy the hit object and send the attack message.
        cootie.Init(carEventLogic, CarGameObj.transform, skillConfig, skilltype, OnDetectionCallBack);
    }

    private void OnChipsSkillBullet(SkillConfig skillConfig, skill2or3 skilltype)
    {
        GameObject go = new GameObject("ChipsSkillAttack");
        go.transform.position = CarGameObj.transform.position + new Vector3(0, 0.32f, 0);
        ChipsSkillAttack chipSKill = go.AddComponent<ChipsSkillAttack>();

        // Types 31 to 34 get no callback at all.
        chipSKill.Init(carEventLogic, CarGameObj.transform, skillConfig, skilltype);
    }

    private void OnIceCreamSkill(SkillConfig skillConfig, skill2or3 skilltype)
    {
        GameObject go = new GameObject("IceCreamSkillAttack");
        go.transform.position = CarGameObj.transform.position;
        IceCreamSkillAttack iceCreamSKill = go.AddComponent<IceCreamSkillAttack>();

        iceCreamSKill.Init(carEventLogic, CarGameObj.transform, skillConfig, skilltype);
    }

    private void OnHotDogSkill(SkillConfig skillConfig, skill2or3 skilltype)
    {
        GameObject go = new GameObject("HotDogSkillAttack");
        go.transform.position = CarGameObj.transform.position;
        HotDogSkillAttack hotDogSkill = go.AddComponent<HotDogSkillAttack>();

        hotDogSkill.Init(carEventLogic, CarGameObj.transform, skillConfig, skilltype);
    }

    /**
     * 天女散花
    */
    private void OnRainArrowsSkill(SkillConfig skillConfig, skill2or3 skilltype)
    {
        GameObject go = new GameObject("RainArrowsSkillAttack");
        go.transform.position = CarGameObj.transform.position;
        RainArrowsSkillAttack rainArrowsSkill = go.AddComponent<RainArrowsSkillAttack>();

        rainArrowsSkill.Init(carEventLogic, CarGameObj.transform, skillConfig, skilltype);
    }

    private void OnDartlikeCallBack()
    {
    }

    private void InitRotateSkill(SkillConfig skillConfig, skill2or3 skilltype)
    {
        // The first type-2 use loads the asset asynchronously, and ParamData carries the skill id
        // and slot type to LoadCarAssetCallBack, which initialises and plays it. Later uses
        // re-initialise the existing component.
        if (m_RotateSkill == null)
        {
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, "rotateskillroot", LoadCarAssetCallBack, new ParamData(skillConfig.ID, skilltype));
        }
        else
        {
            m_RotateSkill.Init(skillConfig.ID, playerId, skilltype);
        }

        // The attack message, with the caster as its only target, is sent right away, whether or
        // not the asset has finished loading.
        int[] playerIds = new int[1];
        playerIds[0] = playerId;

        Send_Attack_Msg(playerId, skillConfig.ID, playerIds);
    }

    private void OnReleaseSkill2()
    {
        // The run ends one update after the last skill is sent, when index reaches the count.
        if (index >= _OwnSkills.Count)
        {
            index = 0;
            bReleaseSkill = false;
            return;
        }

        int id = _OwnSkills[index];
        ZalviTix.NetRequest.Send_Release_Skill_Msg(playerId, id, 1);
        // index is advanced before the delay is worked out, so it already points at the next
        // skill.
        index++;

        // The wait is 1 count when the next skill is type 0 or is the last one, and otherwise this
        // skill's attackcount. Example: for queue [A (attackcount 3), B (type 1)], the wait after
        // A is 0.6 s, and after B it is 0.2 s, after which the run ends.
        int attackcount = 1;
        if (index < _OwnSkills.Count)
        {
            int NextId = _OwnSkills[index];
            SkillConfig nextSkillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(NextId);
            if (nextSkillConfig != null)
            {
                if (nextSkillConfig.type == 0)
                {
                    attackcount = 1;
                }
                else
                {
                    SkillConfig skillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(id);
                    if (skillConfig != null)
                    {
                        attackcount = skillConfig.attackcount;
                    }
                }
            }
        }

        waitAttackTime = Time.time + _AttackTime * attackcount;
    }

    /// <summary>
    /// OnDetectionCallBack
    /// </summary>
    private void OnDetectionCallBack(SkillConfig _config, int[] playerIds, GameObject obj = null)
    {
        // The order is: hit effect at the hit object, destroy that object, then send. A null
        // target list still destroys obj but sends nothing.
        if (_config == null)
        {
            return;
        }
        EffectData effectData = SingletonTable<EffectDataManager>.Instance.GetItem(_config.effect3);

        if (effectData != null && obj != null)
        {
            EffectMgr.Instance().PlayBattleEffect(effectData.ResourceName, obj.transform.position, 1);
        }

        if (obj != null)
        {
            GameObject.Destroy(obj);
        }

        if (playerIds == null)
        {
            return;
        }

        Send_Attack_Msg(playerId, _config.ID, playerIds);
    }

    /// <summary>
    /// 技能攻击
    /// </summary>
    public void Send_Attack_Msg(int _playerId, int _skillid, int[] playerIds)
    {
        // All three checks return without sending: no game logic, no car for the id, or a car that
        // neither is nor belongs to the local player.
        if (CoreGame.Instance.GameLogicInstance == null)
        {
            return;
        }

        CarEventLogic fantasque = CoreGame.Instance.GameLogicInstance.GetCar(_playerId);
        if (fantasque == null)
        {
            return;
        }
        //技能被攻击或是技能释放者自己，发送技能攻击消息
        if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(_playerId) && !CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(fantasque.CarData.ownerid))
        {
            return;
        }

        ZalviTix.NetRequest.Send_Attack_Msg(playerId, _skillid, playerIds, true);
    }

    public int[] GetAttackRangeTargets(Vector3 attackCenter, SkillConfig skillConfig, skill2or3 skilltype)
    {

        // Collects every car with HP above 0 whose entity is active and in range, in GetCars
        // order, this car included. An empty array means no hits.
        List<int> playeridlist = new List<int>();
        List<CarEventLogic> carlist = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < carlist.Count; i++)
        {
            if (carlist[i].GetCurrHP() <= 0)
                continue;

            if (OnAchieveAttackRange(attackCenter, carlist[i].CarData.entity.transform, skillConfig, skilltype))
            {
                playeridlist.Add(carlist[i].CarData.playerid);
                continue;
            }
        }
        return playeridlist.ToArray();
    }

    public int[] GetDamageRangeTargets(Vector3 attackCenter, SkillConfig skillConfig, skill2or3 skilltype)
    {

        // Same scan as GetAttackRangeTargets, but measured against damage ranges instead of attack
        // ranges.
        List<int> playeridlist = new List<int>();
        List<CarEventLogic> carlist = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < carlist.Count; i++)
        {
            if (carlist[i].GetCurrHP() <= 0)
                continue;

            if (OnAchieveDamageRange(attackCenter, carlist[i].CarData.entity.transform, skillConfig, skilltype))
            {
                playeridlist.Add(carlist[i].CarData.playerid);
                continue;
            }
        }
        return playeridlist.ToArray();
    }

    public int[] GetAttackTarget(Vector3 attackCenter, SkillConfig skillConfig, skill2or3 skilltype)
    {
        // Unlike the range variant, this car is skipped and the scan stops at the first hit. The
        // slot stays 0 when nothing is found.
        int[] playeridlist = new int[1];
        List<CarEventLogic> carlist = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < carlist.Count; i++)
        {
            if (carlist[i].GetCurrHP() <= 0)
                continue;

            if (carlist[i].CarData.playerid == playerId)
                continue;

            if (OnAchieveAttackRange(attackCenter, carlist[i].CarData.entity.transform, skillConfig, skilltype))
            {
                playeridlist[0] = carlist[i].CarData.playerid;
                break;
            }
        }
        return playeridlist;
    }

    public int[] GetDamageRangeTarget(Vector3 attackCenter, SkillConfig skillConfig, skill2or3 skilltype)
    {
        // This variant does not skip this car's own id, so with the centre on this car it can
        // return its own player id.
        int[] playeridlist = new int[1];
        List<CarEventLogic> carlist = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < carlist.Count; i++)
        {
            if (carlist[i].GetCurrHP() <= 0)
                continue;

            if (OnAchieveDamageRange(attackCenter, carlist[i].CarData.entity.transform, skillConfig, skilltype))
            {
                playeridlist[0] = carlist[i].CarData.playerid;
                break;
            }
        }

        return playeridlist;
    }

    public bool OnAchieveAttackRange(Vector3 attackCenter, Transform target, SkillConfig skillConfig, skill2or3 skilltype)
    {
        // Cars whose entity is inactive are never hit.
        if (!target.gameObject.activeInHierarchy)
            return false;
        // Flattening y makes this a horizontal distance. Example: centre (0,5,0) and target
        // (3,0,4) give 5, which passes a range of 5 because the test is <=.
        attackCenter.y = target.position.y;
        float skilldistance = 0;

        // skill3 uses the config's distance; every other slot type uses the car's
        // SkillAttackRange.
        if (skilltype == skill2or3.skill3)
        {
            skilldistance = skillConfig.distance;
        }
        else
        {
            skilldistance = carEventLogic.CarData.SkillAttackRange;
        }

        if (Vector3.Distance(attackCenter, target.position) <= skilldistance)
        {
            return true;
        }
        return false;
    }

    public bool OnAchieveDamageRange(Vector3 attackCenter, Transform target, SkillConfig skillConfig, skill2or3 skilltype)
    {
        if (!target.gameObject.activeInHierarchy)
            return false;

        // Same flattening as OnAchieveAttackRange, but using damagerange or the car's
        // BulletHurtRange.
        attackCenter.y = target.position.y;
        float skilldistance = 0;
        if (skilltype == skill2or3.skill3)
        {
            skilldistance = skillConfig.damagerange;
        }
        else
        {
            skilldistance = carEventLogic.CarData.BulletHurtRange;
        }

        if (Vector3.Distance(attackCenter, target.position) <= skilldistance)
        {
            return true;
        }
        return false;
    }

    /**
     * on get skill distance
     * 
     * */

    private void SetSkillDistance(int[] _skills)
    {
        // Ids without a config are skipped. A repeated id overwrites its earlier entries.
        int range = 0;
        for (int i = 0; i < _skills.Length; i++)
        {
            SkillConfig cfg = SingletonTable<SkillConfigManager>.Instance.GetItem(_skills[i]);
            if (null == cfg)
                continue;

            if (_AttackDistanceDic.ContainsKey(_skills[i]))
            {
                _AttackDistanceDic[_skills[i]] = cfg.distance;
            }
            else
            {
                _AttackDistanceDic.Add(_skills[i], cfg.distance);
            }

            // Type 1 stores damagerange as the damage range; other types reuse distance. Example:
            // type 1 with distance 10 and damagerange 3 stores 10 and 3.
            if (cfg.type == 1)
            {
                range = cfg.damagerange;
            }
            else
            {
                range = cfg.distance;
            }

            if (_DamageRangeDic.ContainsKey(_skills[i]))
            {
                _DamageRangeDic[_skills[i]] = range;
            }
            else
            {
                _DamageRangeDic.Add(_skills[i], range);
            }
        }
    }

    public int GetAttackDistanceSkill(int skillId)
    {
        // Returns 0 for ids not given to the constructor, or whose config was missing.
        if (_AttackDistanceDic.ContainsKey(skillId))
        {
            return _AttackDistanceDic[skillId];
        }
        return 0;
    }

    public int GetDamageRangeSkill(int skillId)
    {
        if (_DamageRangeDic.ContainsKey(skillId))
        {
            return _DamageRangeDic[skillId];
        }
        return 0;
    }

    /**
     * on play rotate skill
     * 
     * 
     * */
    public void OnPlayRotateSkill(bool bplay)
    {
        // Does nothing until the rotate asset has loaded.
        if (bplay)
        {
            if (m_RotateSkill != null)
            {
                m_RotateSkill.OnPlaySkill();
            }
        }
        else
        {
            if (m_RotateSkill != null)
            {
                m_RotateSkill.OnPlayEnd();
            }
        }
    }

    /**
   * 获取技能攻击目标
   * @param _player 自身玩家
   * @param attackdistance 攻击距离
   * */
    public int[] GetAttackTargetIds(CarEventLogic _player, int attackdistance)
    {
        // HP is not checked here, so defeated cars can be returned; only missing data and the
        // player's own car are skipped.
        List<int> attackIds = new List<int>();

        List<CarEventLogic> enemyList = CoreGame.Instance.GameLogicInstance.GetCars();

        float outAngle = 1;

        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i].CarData == null)
            {
                continue;
            }

            if (enemyList[i].CarData.entity == null)
            {
                continue;
            }

            if (enemyList[i].CarData.playerid == _player.CarData.playerid)
            {
                continue;
            }

            //获得右手边方向向量
            Vector3 horizontalVector = _player.CarData.entity.transform.right;
            //设置左手边点位置
            Vector3 leftVector = _player.CarData.entity.transform.position - horizontalVector * 1.5f;
            //设置右手边点位置
            Vector3 rightVector = _player.CarData.entity.transform.position + horizontalVector * 1.5f;

            // Only cars that fall in the angle window from GlobalFunc._getValidAngle go on to the
            // strip test.
            outAngle = GlobalFunc._getValidAngle(_player.CarData.entity.transform, enemyList[i].CarData.entity.transform);
            //判断目前是否满足战车当前前面左右90度扇形区域的条件
            if ((outAngle >= 0f && outAngle <= 45f) || (outAngle >= 315 && outAngle <= 360))
            {
                //得到战车指向目标的方向
                Vector3 carToEnemyVector = enemyList[i].CarData.entity.transform.position - leftVector;
                //得到扇形两个边界的方向
                Vector3 horToRightVector = rightVector - leftVector;
                //判断战车是否在扇形的一个边界左边  
                float outAngl = Vector3.Angle(carToEnemyVector, horToRightVector);

                //得到战车指向目标的方向
                Vector3 carToEnemyVector1 = enemyList[i].CarData.entity.transform.position - rightVector;

                //得到扇形两个边界的方向
                Vector3 horToRightVector1 = leftVector - rightVector;

                // Each angle is under 90 exactly when the target lies beyond that point towards
                // the other one. Together they confine the target to a strip 3 units wide along
                // the car's right axis; a target exactly on an edge is left out.
                float outAngl1 = Vector3.Angle(carToEnemyVector1, horToRightVector1);

                //判断战车是否在扇形的一个边界左边
                if (outAngl < 90f && outAngl1 < 90)
                {
                    // Example: a target 1 unit to the right and 4 ahead lies inside the strip and
                    // is about 4.1 away, so it is kept when attackdistance is 5; one 2 units to
                    // the right fails the strip.
                    float enemydistance = Vector3.Distance(enemyList[i].CarData.entity.transform.position, _player.CarData.entity.transform.position);
                    //判断目标是否进入这个扇位
                    if (enemydistance <= attackdistance)
                    {
                        attackIds.Add(enemyList[i].CarData.playerid);
                    }
                }
            }
        }

        return attackIds.ToArray();
    }


    /**加载技能rorateskill资源
     * 
     * */
    private void LoadCarAssetCallBack(Object asset, ParamData param)
    {
        // When the load fails, m_RotateSkill stays null, so the next type-2 skill asks for the
        // load again.
        if (asset == null)
        {
            return;
        }

        GameObject CarEffectGameObj = Object.Instantiate(asset) as GameObject;
        // The instance is mounted on the car, then initialised with the id and slot type carried
        // in ParamData and played at once.
        CarEffectGameObj.transform.SetMountPoint(CarGameObj.transform);
        m_RotateSkill = CarEffectGameObj.GetComponent<RotateSkillDetection>();
        m_RotateSkill.Init(param.iParam, playerId, param.skilltype);
        m_RotateSkill.OnPlaySkill();

    }

    public void ResetEmpty()
    {
        // After this, CarGameObj and carEventLogic are null, so spawn, range and receive methods
        // must not be called. With the queue empty, a running slot-1 run ends on its next update.
        m_RotateSkill = null;
        CarGameObj = null;
        carEventLogic = null;
        _OwnSkills.Clear();
    }
}
