/*
 * Runs one car in battle. It links the car's battle data to its movement behaviour, animation
 * state machine, skill operations and buff logic, and adds an AI driver when needed. CarData and
 * the role animator must be set before Init, because Init reads the data's entity and a bone under
 * the animator to build the name and back mount points and to queue effect loads. Each frame,
 * Update ticks movement first, then stops for dead cars before it ticks the FSM, skills, AI and
 * skill warning. Death starts at OnSendCarDie and ends in OnDeath_Visble or OnDeath_Delete, which
 * hide the car or tear it down through RemoveOpertion. Effects are instantiated into a dictionary
 * keyed by asset name and replayed by turning them off and on.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalviTix;
using System;

public class CarEventLogic
{
	#region member attribute
	/// <summary>
	/// Almost every method reads this through CarData, so it must be assigned before Init and
	/// before any getter or setter is called.
	/// </summary>
	private BattleCarData m_battledata;

	private RoleFSMMgr m_RoleFSMMgr = null;

	/// <summary>
	/// Null unless Init finds an AI car owned by the local client player, or resetAI builds it;
	/// Update skips AI while it is null.
	/// </summary>
	private AI_Final m_AI_Final;

	/// <summary>
	/// Set in OnInitData: any nonzero ai value in the battle data makes the car an AI car.
	/// </summary>
	private bool m_isAi;
	public bool IsAICar { get { return m_isAi; } }

    private MeshRenderer _renderer;

	public CarBehaviour m_CarBehaviour { get; private set; } //移动相关

	public Animator m_Animator { get; private set; } //车辆模型动画

    public Animator m_BalloonAnimator { get; private set; } //车皮动画

	public CarSkillOperationMgr m_CarSkillOperationMgr { get; private set; }

	public DealBuffLogic m_DealBuffLogic { get; private set; }

	/// <summary>
	/// Read on the local player's car by ShowSkillAimArea to decide which aim arrow to restore.
	/// </summary>
	public int _CurAimSkillID = 0;

	public bool _bTouchCancel = false;

	public bool m_CarDeath { get; private set; }

    /// <summary>
    /// Set by OnSendCarDie and cleared by OnResurgence. The OnDeath_* methods use it to choose
    /// between finishing at once and playing the death effect, sound and jump first.
    /// </summary>
    private bool bNormalDie = false;

    /// <summary>
    /// _LastAttackID and _LastAttackTime are written together by SetLastAttackInfo.
    /// </summary>
    public int _LastAttackID = 0;

    public float _LastAttackTime = 0;

    /// <summary>
    /// True from OnSprintStart until OnSprintFinish.
    /// </summary>
    public bool _bUseImpactSkill;

    /// <summary>
    /// Child of the car entity turned 180 degrees about Y; PlayEffect parents acceleration effects
    /// here while the car moves backward.
    /// </summary>
    public GameObject BackCarGameObject { get; private set; }


    /// <summary>
    /// Anchor for the HP/MP bar; OnSendCarDie destroys it and OnResurgence rebuilds it through
    /// CreateMountPoint.
    /// </summary>
    public GameObject namePoint { get; private set; }

    public SkillAim _skillAim { get; private set; }

	public void InitSkillAim(Transform trans)
	{
		_skillAim = new SkillAim(trans);
	}

	/// <summary>
	/// Does nothing until InitSkillAim has run and the aim has an arrow object.
	/// </summary>
	public void UpdateSkillAim(float value)
	{
		if (_skillAim != null)
			if (_skillAim._objArrow != null)
		{
			_skillAim.SetArrowDir(value);
		}
	}

	/// <summary>
	/// Shows the range area when the skill's AIM is 2 to 5, scaled evenly by its distance (distance
	/// 6 gives scale 6,6,6). It then restores the local player's own aim arrow, and for AIM 4 or 5
	/// it shows the early warning. Skill ID 0 returns before any of this.
	/// </summary>
	public void ShowSkillAimArea(int SkillID)
	{
		if (SkillID == 0)
		{
			return;
		}

		SkillConfig sk = SingletonTable<SkillConfigManager>.Instance.GetItem(SkillID);
		float distance = 0;
		if (sk != null)
		{
            if (sk.AIM == 2 || sk.AIM == 3 || sk.AIM == 4 || sk.AIM == 5)
            {
                distance = sk.distance;
                if (_skillAim != null)
                    if (_skillAim._objArrow != null)
                {
                    _skillAim.ShowArea(new Vector3(distance, distance, distance));
                    UISingleton<BattleCtrl>.Instance.m_UIBattleView.SetbtnCanelSkill(true);
                }
            }
		}

		// reset local player aim
		if (CoreGame.Instance.InBattle() == true)
		{
			if (CoreGame.Instance._bBattleFinish == false)
			{
				if (CoreGame.Instance.GameLogicInstance.CarOwner != null)
				{
					// Looks at the local player's car (CarOwner), which can be a different car
					// from this one, and at its current aim skill.
					SkillConfig skrest = SingletonTable<SkillConfigManager>.Instance.GetItem(CoreGame.Instance.GameLogicInstance.CarOwner._CurAimSkillID);
					if (skrest != null)
					{
                        // For aim types 1, 2 and 5 the arrow rotation goes back to identity, and
                        // the arrow is shown again for that aim type.
                        if (skrest.AIM == 1 || skrest.AIM == 2 || skrest.AIM == 5)
                        {
                            if (CoreGame.Instance.GameLogicInstance.CarOwner._skillAim._objArrow != null)
                                CoreGame.Instance.GameLogicInstance.CarOwner._skillAim._objArrow.transform.localRotation = Quaternion.identity;
                            CoreGame.Instance.GameLogicInstance.CarOwner._skillAim.ShowArrow(skrest.AIM);
                            UISingleton<BattleCtrl>.Instance.m_UIBattleView.SetbtnCanelSkill(true);
                        }
					}
				}
			}
		}

        // Depends only on the requested skill's aim type, not on whether the area was shown above.
        if (sk != null && (sk.AIM == 4 || sk.AIM == 5))
        {
            _skillAim.ShowEarlyWarning();

        }
	}

	public void HideSkillAimAll()
	{
        if (_skillAim != null)
            if (_skillAim._objArrow != null)
		{
			_skillAim.Hide();
		}
	}

    /// <summary>
    /// OnInitData must run first because it sets m_isAi, which is read below. An existing
    /// CarBehaviour is reused, while the FSM, skill and buff managers are always rebuilt.
    /// </summary>
    public void Init(bool bBoss = false)
    {
        // init data
        OnInitData(bBoss);

        if (m_CarBehaviour == null)
        {
            m_CarBehaviour = new CarBehaviour(this);
        }
        m_CarBehaviour.OnInitConstructor();

        // init fsm
        m_RoleFSMMgr = new RoleFSMMgr(this);

        // init operation
        m_CarSkillOperationMgr = new CarSkillOperationMgr(this, m_battledata.skills,m_battledata.playerid);

        // init buff logic
        m_DealBuffLogic = new DealBuffLogic(this);

        // The AI is created only on the client whose player owns the car, so other clients never
        // tick it.
        if (m_battledata.ownerid == CoreGame.Instance.ClientPlayerInstance.playerID)
        {
            if (IsAICar == true)
                m_AI_Final = new AI_Final(this);
        }
    }

    /// <summary>
    /// Unlike Init, this builds the AI without checking ownership or IsAICar, after it tells the
    /// behaviour about the AI transfer.
    /// </summary>
    public void resetAI()
    {
        if (m_CarBehaviour == null)
        {
            m_CarBehaviour = new CarBehaviour(this);
        }
        m_CarBehaviour.OnAITransfer();
        m_AI_Final = new AI_Final(this);
    }

    /// <summary>
    /// Clears the death flag, derives the AI flag, builds mount points, which also queues effect
    /// loads, and loads the map-dependent spawn effect.
    /// </summary>
    private void OnInitData(bool bBoss = false)
    {
        SetCarDeath(false);

        m_isAi = m_battledata.ai == 0 ? false : true;

        CreateMountPoint(m_battledata.entity.transform, bBoss);

        CreateInitEffect();

    }

    /// <summary>
    /// Does nothing before the game begins. Movement keeps updating for a dead car, while the FSM,
    /// skills, AI and early warning stop.
    /// </summary>
    public void Update()
    {
        if (CoreGame.Instance.GameLogicInstance.bGameBegin == false)
        {
            return;
        }

        if (m_CarBehaviour != null)
        {
            m_CarBehaviour.Update();
        }

        if (m_CarDeath == true)
            return;

        // update fsm（animation state changed）
        if (m_RoleFSMMgr != null)
        {
            m_RoleFSMMgr.OnUpdate();
        }

        // update skill operation（check and cd reset）
        if (m_CarSkillOperationMgr != null)
        {
            m_CarSkillOperationMgr.OnUpdate();
        }

        if (m_AI_Final != null)
            m_AI_Final.Update();

        if (_skillAim != null)
            _skillAim.UpdateEarlywarning();
    }

    public void LateUpdate()
    {
        if (m_CarBehaviour != null)
        {
            m_CarBehaviour.LateUpdate();
        }
    }

    /// <summary>
    /// Does nothing outside battle. It removes the name point and hides the HP bar, and only the
    /// client whose player is this car or its owner sends the death message.
    /// </summary>
    public void OnSendCarDie(int _LastImpactPlayerId)
    {
        if (CoreGame.Instance.InBattle() == false)
        {
            return;
        }

        if (namePoint != null)
        {
            GameObject.Destroy(namePoint);
            namePoint = null;
            HaemalStrandManager.Instance().SetHaemaStrand(m_battledata.playerid, false);
        }
        bNormalDie = true;
        if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(m_battledata.playerid) == true ||  CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(m_battledata.ownerid) == true)
        {  
            ZalviTix.NetRequest.Send_Cardie_Msg(m_battledata.playerid, _LastImpactPlayerId);
        }
    }

    public void SetLastAttackInfo(int id,float t)
    {
        _LastAttackID = id;
        _LastAttackTime = t;
    }

    public void SetCarDeath(bool bvalue)
    {
        m_CarDeath = bvalue;
    }

    // 简单隐藏
    public void OnDeath_Visble()
    {
        if (bNormalDie == true)
        {
            OnBeforeHide();
        }
        else
        {
            EffectData effect = SingletonTable<EffectDataManager>.Instance.GetItem(301);
            if (m_battledata.entity != null)
            {
                PlayEffect(effect.ResourceName, m_battledata.entity.transform.position);

            }

            BattleSoundManager.Play_Die_Sound();

            m_CarBehaviour.SetPlayJump(() =>
            {
                OnBeforeHide();
            });
        }
    }

    // 有创建删除机制的
    public void OnDeath_Delete()
    {
        if (bNormalDie == true)
        {
            OnBeforeDestroy();
        }
        else
        {
            EffectData effect = SingletonTable<EffectDataManager>.Instance.GetItem(301);
            PlayEffect(effect.ResourceName, m_battledata.entity.transform.position);

            BattleSoundManager.Play_Die_Sound();

            m_CarBehaviour.SetPlayJump(() =>
            {
                OnBeforeDestroy();
            });
        }
	}

	/// <summary>
	/// Returns when the car is not marked dead, so a resurrection that lands before the jump
	/// callback keeps the car from being hidden.
	/// </summary>
	public void OnBeforeHide()
	{
		if (m_CarDeath == false)
		{
			return;
		}
        // Turns off every pooled effect except the boom effect.
        SetActiveEffect();
		m_CarBehaviour.OnBeforeHide();
	}

    public void OnBeforeDestroy()
    {
        RemoveOpertion();
    }

	/// <summary>
	/// Clears the normal-death flag, moves the car, and rebuilds mount points: the back object is
	/// reused and the name point recreated. It plays spawn effect 312, and clears the death flag
	/// last.
	/// </summary>
	public void OnResurgence(float pos_x,float pos_y,float pos_z, float angle)
	{
        bNormalDie = false;
		m_CarBehaviour.OnResurgence(pos_x, pos_y, pos_z, angle);

        CreateMountPoint(m_battledata.entity.transform);

        PlayResurgenceEffect();

        SetCarDeath(false);
	}

	public void PlayResurgenceEffect()
	{
        EffectData eff = SingletonTable<EffectDataManager>.Instance.GetItem(312);
        PlayEffect(eff.ResourceName, 2,false);
	}

    /// <summary>
    /// Plays the balloon animation "HypsokinesisS" and starts the car sound; OnCarStop switches the
    /// animation to "Initial" and stops the sound.
    /// </summary>
    public void OnCarStartMove()
    {   
        if (m_BalloonAnimator != null)
        {
            m_BalloonAnimator.Play("HypsokinesisS");
        }
        BattleSoundManager.Play_NormalCar_Sound();
        
    }

	public void OnCarStop()
	{

        if (m_BalloonAnimator != null)
        {
            m_BalloonAnimator.Play("Initial");
        }
        BattleSoundManager.Stop_NormalCar_Sound();

	}

    /// <summary>
    /// Decides in PlayEffect whether acceleration effects go under the entity or under
    /// BackCarGameObject.
    /// </summary>
    public bool bCarForward { get; private set; }

    public void OnCarStartForward()
    {
        bCarForward = true;
    }

    public void OnCarStartBack()
    {
        bCarForward = false;
    }

	/// <summary>
	/// Also sets the impact-skill flag until OnSprintFinish.
	/// </summary>
	public void OnSprintStart()
	{
        if (m_BalloonAnimator != null)
        {
            m_BalloonAnimator.Play("HypsokinesisB");
        }
        _bUseImpactSkill = true;
    }

    public void OnSprintFinish()
    {
        _bUseImpactSkill = false;

    }


	/// <summary>
	/// Destroys the behaviour and drops the managers; Update's null checks then skip them. If this
	/// is the local player's car, the game logic's owner is cleared.
	/// </summary>
	public void OnDestroy()
	{

		if (m_CarBehaviour != null)
		{
			m_CarBehaviour.OnDestroy();
			m_CarBehaviour = null;
		}

        m_DealBuffLogic = null;

		m_RoleFSMMgr = null;

        m_CarSkillOperationMgr = null;

		m_AI_Final = null;

        if (m_battledata.playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
        {
            CoreGame.Instance.GameLogicInstance.SetCarLogicOwner(null);
        }

	}

	#endregion

	#region fsm state change

	/// <summary>
	/// Each To* method changes the FSM state and does nothing before Init has created the FSM.
	/// </summary>
	public void ToInitial()
	{
		if (m_RoleFSMMgr == null)
		{
			return;
		}

		m_RoleFSMMgr.ChangeState(RoleState.Initial);
	}

	public void ToForerake()
	{
		if (m_RoleFSMMgr == null)
		{
			return;
		}

		m_RoleFSMMgr.ChangeState(RoleState.Forerake);
	}

	public void ToHypsokinesis()
	{
		if (m_RoleFSMMgr == null)
		{
			return;
		}

		m_RoleFSMMgr.ChangeState(RoleState.Hypsokinesis);
	}

	public void ToLeft()
	{
		if (m_RoleFSMMgr == null)
		{
			return;
		}

		m_RoleFSMMgr.ChangeState(RoleState.Left);
	}

	public void ToRight()
	{
		if (m_RoleFSMMgr == null)
		{
			return;
		}

		m_RoleFSMMgr.ChangeState(RoleState.Right);
	}

	public void ToSloshing()
	{
		if (m_RoleFSMMgr == null)
		{
			return;
		}

		m_RoleFSMMgr.ChangeState(RoleState.Sloshing);
	}

	#endregion

	/// <summary>
	/// Forwards to the skill manager, so Init must have run.
	/// </summary>
	public int GetAttackDistanceSkill(int skillId)
	{
		int attackDistance = 0;
		attackDistance = m_CarSkillOperationMgr.GetAttackDistanceSkill(skillId);
		return attackDistance;
	}

    public void OnReleaseNormalSkill()
    {
        m_CarSkillOperationMgr.OnReleaseNormalSkill();
    }

    public void OnReleaseSkill()
    {
        m_CarSkillOperationMgr.OnReleaseSkill();
    }

    public void OnReleaseSkill3()
    {
        m_CarSkillOperationMgr.OnReleaseSkill3();
    }

    public void OnReleaseSelfBlastSkill()
    {
        m_CarSkillOperationMgr.OnReleaseSelfBlastSkill();
    }

    public void OnReceiveReleaseSkill(int skillId , int slotid)
    {
        m_CarSkillOperationMgr.OnReceiveReleaseSkill(skillId, slotid);
    }

    public void OnReceiveBeattack(int skillId)
    {

        m_CarSkillOperationMgr.OnReceiveBeattack(skillId);

    }
     
    /// <summary>
    /// Sends an attack against a single target using the first skill slot; nothing is sent when the
    /// skills array is empty.
    /// </summary>
    public void CalculateHurtToEnemy(int targetplayerId)
    {
		int[] temp = {targetplayerId};
        if (m_battledata.skills.Length > 0)
        {
            int skillid = m_battledata.skills[0];
			ZalviTix.NetRequest.Send_Attack_Msg(m_battledata.playerid, skillid, temp, true);
        }
    }

    public void SetHP(int value)
    {
        m_battledata.hp = value;
    }

    public void SetMP(int value)
    {
        m_battledata.mp = value;
    }

    public Int32 GetCurrHP()
    {
        return m_battledata.hp;
    }

    public Int32 GetCurrMP()
    {
        return m_battledata.mp;
    }

    public Int32 GetMaxHP()
    {
        return m_battledata.maxhp;
    }

    public Int32 GetMaxMP()
    {
        return m_battledata.maxmp;
    }

    public void SetExp(int value)
    {
        m_battledata.exp = value;
    }

    public void SetLevel(int value)
    {
        m_battledata.level = value;
    }

    public Int32 GetExp()
    {
        return m_battledata.exp;
    }

	public Int32 GetLevel()
	{
		return m_battledata.level;
	}

    public void SetCurrScore(int Score)
    {
        _Score = Score;
    }

    public Int32 GetScore()
    {
        return _Score;
    }

    private int _Score;

    /// <summary>
    /// Stores the value and also pushes it to the operation manager as the moment-move duration.
    /// </summary>
    public void SetSprintRange(Int32 value)
    {
		m_battledata.SprintRange = value;
		m_CarBehaviour.m_CarOperationMgr.SetDurationMomentMove(value);
    }

    public void SetBulletHurtRange(Int32 value)
    {
        m_battledata.BulletHurtRange = value;
    }

    public void SetSkillAttackRange(Int32 value)
    {
		m_battledata.SkillAttackRange = value;
    }

    public void SetSkillCDTime(float value)
    {
        m_battledata.SkillCDTime = value;
    }

    /// <summary>
    /// Writes the skill into the first 0 slot, so {5,0,0} plus 9 gives {5,9,0}. A full array is
    /// left unchanged, though the manager still receives the skill.
    /// </summary>
    public void SetAddSkills(int _skillId)
    {
        if (m_CarSkillOperationMgr != null)
        {
            m_CarSkillOperationMgr.SetAddSkills(_skillId);
        }

        for (int i = 0; i < m_battledata.skills.Length; i++)
        {
            if (m_battledata.skills[i] == 0)
            {
                m_battledata.skills[i] = _skillId;
                break;
            }
        }
    }

    /// <summary>
    /// Maps asset name to its instantiated effect object; filled by the load callbacks.
    /// </summary>
    Dictionary<string, GameObject> _effectDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// Called from Init and OnResurgence. Each call queues missing effects and reuses existing
    /// mount points, but creates the HP bar UI and radar hint again.
    /// </summary>
    private void CreateMountPoint(Transform transf , bool bBoss = false)
    {
        LoadProEfect();

        if (BackCarGameObject == null)
        {
            BackCarGameObject = new GameObject("BackCarGameObject");
            BackCarGameObject.transform.parent = transf;
            BackCarGameObject.transform.localPosition = Vector3.zero;
            BackCarGameObject.transform.localScale = Vector3.one;
            BackCarGameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
        }

        if (namePoint == null)
        {
            Transform toushibone = m_Animator.transform.Find("Bone001/Bone002/toushi");
			
            namePoint = new GameObject("namePoint");
            namePoint.transform.parent = transf;
            namePoint.transform.position = toushibone.position;
            // The name point first takes the head bone's world position, then keeps only its local
            // y plus 0.8 with x and z at 0, so a bone local y of 1.2 gives 2.0.
            namePoint.transform.localPosition = new Vector3(0, namePoint.transform.localPosition.y + 0.8f, 0);
            namePoint.transform.localScale = Vector3.one;
            namePoint.transform.localRotation = Quaternion.identity;
        }

        if (namePoint != null)
        {
            // hp mp sp
            HaemalStrandManager.Instance().CreatHaemalStrandUI(namePoint.transform, m_battledata.username, m_battledata.playerid, m_battledata.team,bBoss);
        }

        RadarHintMgr.Instance.CreatRadarHint(m_battledata.entity, m_battledata.playerid, m_battledata.team, m_battledata.username);
    }

    // efect
    private void LoadProEfect()
    {
        // Loads the first eight LoadEffectType values by their enum names, skipping any already in
        // the dictionary.
        for (int i = 0; i < 8; i++)
        {
            if (!_effectDic.ContainsKey(((LoadEffectType)i).ToString()))
            {
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, ((LoadEffectType)i).ToString(), LoadProffectCallBack);
            }
        }

        // The acceleration effect comes from the fitting given by accelerateid when it is nonzero.
        // Otherwise it is effect1 of the first skill in the car's comma-separated skills string,
        // so "12,15" uses skill 12.
        if (m_battledata.accelerateid != 0)
        {
            FittingData f = SingletonTable<FittingDataManager>.Instance.GetItem(m_battledata.accelerateid);
            if (!_effectDic.ContainsKey(f.modename))
            {
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, f.modename, LoadProAccffectCallBack);
            }
        }
        else
        {
            BumperCarAttribute bumper = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(m_battledata.carid);
            string[] ids = bumper.skills.Split(',');
            SkillConfig s = SingletonTable<SkillConfigManager>.Instance.GetItem(int.Parse(ids[0]));
            EffectData f = SingletonTable<EffectDataManager>.Instance.GetItem(s.effect1);
            if (!_effectDic.ContainsKey(f.ResourceName))
            {
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, f.ResourceName, LoadProAccffectCallBack);
            }
        }


    }

    /// <summary>
    /// Left unparented until PlayEffect with bacc set attaches it to the car.
    /// </summary>
    private void LoadProAccffectCallBack(UnityEngine.Object asset, ParamData param = null)
    {
        GameObject fxGo;
        fxGo = GameObject.Instantiate(asset) as GameObject;
        fxGo.SetActive(false);
		fxGo.transform.localPosition = Vector3.zero;
        fxGo.transform.localEulerAngles = Vector3.zero;
        _effectDic.Add(asset.name, fxGo);
    }

    /// <summary>
    /// Every effect except effect_boom is parented to the car; boom stays in world space, is placed
    /// by PlayEffect(pos) and is not hidden by SetActiveEffect. Dictionary.Add throws if the name
    /// is already a key.
    /// </summary>
    private void LoadProffectCallBack(UnityEngine.Object asset, ParamData param = null)
    {
        GameObject fxGo;
        fxGo = GameObject.Instantiate(asset) as GameObject;
        fxGo.SetActive(false);

        if (asset.name != LoadEffectType.effect_boom.ToString())
        {
            fxGo.transform.parent = m_battledata.entity.transform;
        }
        fxGo.transform.localPosition = Vector3.zero;
        fxGo.transform.localEulerAngles = Vector3.zero;
        _effectDic.Add(asset.name, fxGo);
    }

    private void SetActiveEffect()
    {
        List<GameObject> fxts = new List<GameObject>(_effectDic.Values);
        for (int i = 0; i < fxts.Count; i++)
        {
            // Instantiate adds "(Clone)" to instance names, hence the suffix in the comparison.
            if (fxts[i].name != LoadEffectType.effect_boom.ToString() + "(Clone)")
            {
                fxts[i].SetActive(false);
            }
        }
        fxts.Clear();
    }

    /// <summary>
    /// Destroys the effect objects but keeps their dictionary keys; PlayEffect's null check then
    /// returns for them.
    /// </summary>
    public void Unload()
    {
        List<GameObject> fxts = new List<GameObject>(_effectDic.Values);
        for (int i = 0; i < fxts.Count; i++)
        {
            GameObject.Destroy(fxts[i]);
        }
        fxts.Clear();
    }

    /// <summary>
    /// An unknown name does nothing. With bacc, the effect is reparented by driving direction and
    /// zeroed locally; turning it off and on restarts it.
    /// </summary>
    public void PlayEffect(string _loadEffectType, float delayTime = 2, bool bacc = false)
    {
        if (_effectDic.ContainsKey(_loadEffectType))
        {
            if (_effectDic[_loadEffectType] == null)
                return;

            if (bacc == true)
            {
                if (bCarForward == false)
                {
                    _effectDic[_loadEffectType].transform.parent = BackCarGameObject.transform;
                    _effectDic[_loadEffectType].transform.localPosition = Vector3.zero;
                    _effectDic[_loadEffectType].transform.localEulerAngles = Vector3.zero;
                }
                else
                {
                    _effectDic[_loadEffectType].transform.parent = CarData.entity.transform;
                    _effectDic[_loadEffectType].transform.localPosition = Vector3.zero;
                    _effectDic[_loadEffectType].transform.localEulerAngles = Vector3.zero;
                }
            }

            _effectDic[_loadEffectType].SetActive(false);
            _effectDic[_loadEffectType].SetActive(true);
        }
    }

    /// <summary>
    /// Moves the effect to a world position before restarting it.
    /// </summary>
    public void PlayEffect(string _loadEffectType, Vector3 pos)
    {
        if (_effectDic.ContainsKey(_loadEffectType))
        {
            if (_effectDic[_loadEffectType] == null)
                return;

            _effectDic[_loadEffectType].transform.position = pos;
            _effectDic[_loadEffectType].SetActive(false);
            _effectDic[_loadEffectType].SetActive(true);
        }
    }

    /// <summary>
    /// Map config day 1 picks effect 314, any other value picks 308. The instance sits 0.1 above
    /// the car and is not kept in the dictionary.
    /// </summary>
    private void CreateInitEffect()
    {
        LeveldistrictinfoData _mapinfo = SingletonTable<LeveldistrictinfoDataManager>.Instance.GetItem(CoreGame.Instance.MapID);
        if (_mapinfo.day == 1)
        {
            EffectData effect = SingletonTable<EffectDataManager>.Instance.GetItem(314);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effect.ResourceName, LoadEffectAssetCallBack);
        }
        else
        {
            EffectData effect = SingletonTable<EffectDataManager>.Instance.GetItem(308);
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effect.ResourceName, LoadEffectAssetCallBack);
        }
    }

    private void LoadMonstffectCallBack(UnityEngine.Object asset, ParamData param = null)
    {
        GameObject fxGo;
        fxGo = GameObject.Instantiate(asset) as GameObject;
        fxGo.transform.parent = m_battledata.entity.transform;
		fxGo.transform.localPosition = Vector3.zero;
        fxGo.transform.localEulerAngles = Vector3.zero;
    }


    private void LoadEffectAssetCallBack(UnityEngine.Object asset, ParamData param = null)
    {
        GameObject fxGo;
        fxGo = GameObject.Instantiate(asset) as GameObject;
        fxGo.transform.parent = m_battledata.entity.transform;
        fxGo.transform.localPosition = new Vector3(0, 0.1f, 0);
		fxGo.transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Must be assigned before Init; most methods read it.
    /// </summary>
    public BattleCarData CarData { get { return m_battledata; } set { m_battledata = value; } }

	public void SetRoleAnimator(Animator animator)
	{
		m_Animator = animator;
	}

    public void SetBalloonAnimator(Animator animator)
    {
        m_BalloonAnimator = animator;
    }

    /// <summary>
    /// The virtual move object must be destroyed before OnDestroy clears m_CarBehaviour. After
    /// that, the network sync data and the game logic's car entry are removed by player id.
    /// </summary>
    public void RemoveOpertion()
    {
        m_battledata.DeleteCarEntity();
        Unload();
        m_CarBehaviour.RemoveSynLst();
        GameObject.DestroyImmediate(m_CarBehaviour.m_VirtualCarMove.gameObject);
		OnDestroy();
        ClientNetWork.Instance().DeleteSynDataDic(m_battledata.playerid);
        CoreGame.Instance.GameLogicInstance.DeleteCar(m_battledata.playerid);
    }

}
