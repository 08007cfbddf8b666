/*
 * Runs a scripted first-login tutorial battle as a numbered step machine. OnEnterGuide builds a
 * guide-mode battle with one player car and loads its scene. OnStartGuide creates the guidance
 * view and moves to step 1. From then on, UpdateGuidanceStep only increments step and schedules
 * the step's config. Update, which an outside loop must call every frame, shows that config once
 * its delay passes, applies the step's setup, and resolves the next step's UI target by reflection
 * so clicks can advance it. Clicks, collisions, skill releases, reaching markers and eating boxes
 * all advance the step, and step 10 ends the run through a confirm button that exits the battle
 * and resets state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using ZalviTix;
using Object = UnityEngine.Object;

public class UIGuidanceMgr{

	/// <summary>
	/// Master gate for the tutorial: while true, Update and most handlers return at once.
	/// OnEnterGuide clears it and OnOverGuidanceToMain sets it again.
	/// </summary>
	public static bool StopGuidance = true;
	public static int isnew;

	private static UIGuidanceMgr instance;
	/// <summary>
	/// Created lazily on first access and kept for the whole process.
	/// </summary>
	public static UIGuidanceMgr Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new UIGuidanceMgr();
			}
			return instance;
		}
	}

	/// <summary>
	/// Window views keyed by UI id, filled by OnRegisterWindowView. GetTarget reads public
	/// GameObject fields from these views by name.
	/// </summary>
	private Dictionary<UIASSETS_ID, MonoBehaviour> m_WindowViewDic = new Dictionary<UIASSETS_ID, MonoBehaviour>();

	/// <summary>
	/// Once set by OnEnterGuide, later calls to OnEnterGuide return early. ResetData leaves it set,
	/// so only SetBAlreadyLogin(false) allows a second run.
	/// </summary>
	private bool balreadyLogin = false;

	/// <summary>
	/// Makes StartLoadBattleResource run GameLogicInstance.Init only once per run.
	/// </summary>
	private bool bAreadyBegin = false;
	/// <summary>
	/// m_NextConfig holds the following step's config, prefetched when a step is shown. Update
	/// turns its UIButton into m_NextStepObj, registers that object under step + 1, then drops the
	/// config.
	/// </summary>
	private GameObject m_NextStepObj = null;
	private GuidanceConfig m_NextConfig = null;
	private GameObject GuidanceTargetObj = null;
	private GameObject CurrGuidanceObj = null;
	private CarBehaviour m_CarBehaviourAI = null;
	private CarBehaviour m_CarBehaviourOwner = null;
	private GameObject TransparencyWall = null;
	private List<int> userIdLst = null;
	private int _aiuserId = 0;
	private float _showguidancetime = 0;
	private float _steptime = 0;
	private bool bCreateOnlyOneAI = false;
	private float _setdatatime = 0;
	private int pointindex = 0;
	private bool bCarBack = false;
	private float _CarBackTime = 0;
	private bool bCarOperationMgr = false;
	private bool bRefreshTreasureBox = false;
	private float _RefreshTime = 0;
	private bool bRefreshGemLater = false;
	private float _RefreshGemLaterTime = 0;
	private int _SkillLevel = 0;
	private bool bEatTreasureBox = false;
	private bool bStartListTreasure = false;
	/// <summary>
	/// Point 12 units ahead of the owner car, taken when the step-5 AI car spawns. Step 6 moves the
	/// AI car here.
	/// </summary>
	private Vector3 SEVENPoint;
	/// <summary>
	/// Car ids looked up in the car attribute table for the player car and for every AI car.
	/// </summary>
	private int m_carId = 14;
	private int m_enemycarId = 11;
	private bool bStepSix = true;
	/// <summary>
	/// World positions of successive target markers, indexed by pointindex. Markers beyond the
	/// third get no preset position.
	/// </summary>
	private Vector3[] targetPositions = new Vector3[]{ new Vector3(27, 0, 24), new Vector3(42, 0, 30), new Vector3(42, 0, 30) };
	private Vector3 birthPoint = new Vector3(12, 0, 30);
	/// <summary>
	/// Pointer position used when a step has no registered object.
	/// </summary>
	private Vector3 PointPos = new Vector3(-500, -80);
	private List<treasureboxdata> lstbox = new List<treasureboxdata>();

	public void SetBAlreadyLogin(bool value)
	{
		balreadyLogin = value;
	}

	/// <summary>
	/// Current tutorial step: 0 before the first, 1 after OnStartGuide. It keys both the config
	/// table and stepDic.
	/// </summary>
	public short step = 0;

	/// <summary>
	/// A registered clickable object with a child index. Registration uses the constructor default
	/// of 0, which is also the only child index GetGuideObj asks for.
	/// </summary>
	public struct GuidanceStep
	{
		public short childstep;
		public GameObject obj;
		public GuidanceStep (GameObject _obj, short _childstep = 0 )
		{
			childstep = _childstep;
			obj = _obj;
		}
	}

	public void OnEnterGuide()
	{
		/// <summary>
		/// 	 1.判断账号登录状态 是否第一次登录，是的话进入引导
		/// </summary>

		if(balreadyLogin){
			return;
		}
		// The login flag is set first so any further call stops at the check above. ResetData runs
		// before the per-run fields are set so its defaults do not overwrite them.
		SetBAlreadyLogin(true);
		ResetData();
		step = 0;
		bAreadyBegin = false;
		bSetCurrMP = true;
		StopGuidance = false;
		bStepSix = true;
		CoreGame.Instance.GameMode = battletype.BATTLETYPE_GUIDEMODE;
		CreateGuideData();
		// Resets the stored camera angle preference to 0 for the tutorial.
		PlayerPrefs.SetInt( "Prefs_CameraAngle" ,  0);
		ReYunAnalytics.OnBattleStartGuide();
	}

	private void SetClientPlayer(int carId , int roleId)
	{
		CoreGame.Instance.ClientPlayerInstance.SetCarID(carId);
		CoreGame.Instance.ClientPlayerInstance.SetRoleID(roleId);
	}

	private void CreateGuideData()
	{
		int guideCarId = m_carId;
		BumperCarAttribute carAttribute =  SingletonTable<BumperCarAttributeManager>.Instance.GetItem(guideCarId);
		SetClientPlayer(guideCarId , carAttribute.role);

		// The battle starts with only the player car: team 1, not AI, 1000 HP, at birthPoint
		// facing 90. AI cars are appended later with AppendCarData.
		battledata[] guidebdatas = new battledata[1];

		guidebdatas[0] = GetBattledata(carAttribute , CoreGame.Instance.ClientPlayerInstance.playerID ,guideCarId , 1 , 0 ,  1000  , birthPoint.x 
		                          , birthPoint.z , 90);
		CoreGame.Instance.MapID = 200101;
		// EnterBattle runs before InitCarData and before the scene load. The load callback then
		// starts the game logic.
		CoreGame.Instance.EnterBattle();
		CoreGame.Instance.GameLogicInstance.InitCarData(guidebdatas);

		
		SceneMgr.Instance.LoadToGuidanceScene( CoreGame.Instance.MapID , loadGuideSceneFinishCallBack , new ParamData(guidebdatas));

	}

	/// <summary>
	/// Appends count AI cars. Car ids count down from the enemy id and switch to counting up if
	/// they drop below 1. With count 3 and id 11, the car ids are 11, 10, 9, the player ids 100011
	/// to 100013, and the positions (40,15), (42,21), (44,27). The player ids go into userIdLst for
	/// SetAIMoreCarData.
	/// </summary>
	private void CreateAICarData(int count)
	{
		int AICarId = m_enemycarId;
		BumperCarAttribute carAttribute =  SingletonTable<BumperCarAttributeManager>.Instance.GetItem(AICarId);
		battledata[] AIbdatas  = new battledata[count];
		userIdLst = new List<int>();
		for(int i = 0; i <AIbdatas.Length ; i++)
		{
			int id = AICarId - i;
			if(id < 1)
			{
				id = AICarId + i;
			}
			AIbdatas[i] = GetBattledata(carAttribute , 100000 + (i + 11) , id , 0 , 1, 1000, 40 + i*2 , 15 + i*6, 0);
			userIdLst.Add(AIbdatas[i].playerid);
		}

		CoreGame.Instance.GameLogicInstance.AppendCarData(AIbdatas);
	}

	/// <summary>
	/// Spawns one AI car 10 units ahead of the owner and sets SEVENPoint 2 units further on. Owner
	/// at (12,0,30) facing +x puts the AI car at (22,30) and SEVENPoint at (24,0,30). Clearing
	/// m_CarBehaviourAI and raising bCreateOnlyOneAI makes Update fetch the new car's behaviour.
	/// </summary>
	private void CreateOnlyOneAICarData(int playerId , int basehp, int angle)
	{
		m_CarBehaviourAI = null;
		bCreateOnlyOneAI = true;

		float pos_x = m_CarBehaviourOwner.CarGameObj.transform.position.x + m_CarBehaviourOwner.CarGameObj.transform.forward.x*10;
		float pos_z = m_CarBehaviourOwner.CarGameObj.transform.position.z + m_CarBehaviourOwner.CarGameObj.transform.forward.z*10;
		
		
		SEVENPoint.x = pos_x + m_CarBehaviourOwner.CarGameObj.transform.forward.x*2;
		SEVENPoint.y = 0;
		SEVENPoint.z = pos_z + m_CarBehaviourOwner.CarGameObj.transform.forward.z*2;

		int AICarId = m_enemycarId;
		BumperCarAttribute carAttribute =  SingletonTable<BumperCarAttributeManager>.Instance.GetItem(AICarId);
		battledata[] AIbdatas  = new battledata[1];
		AIbdatas[0] = GetBattledata(carAttribute , playerId , AICarId , 0 , 1, basehp ,pos_x , pos_z , angle);
		_aiuserId = AIbdatas[0].playerid;
		CoreGame.Instance.GameLogicInstance.AppendCarData(AIbdatas);
	}

	private void loadGuideSceneFinishCallBack(ParamData _paramData)
	{
		StartLoadBattleResource();
	}

	public void StartLoadBattleResource()
	{
		if ( !bAreadyBegin)
		{
			CoreGame.Instance.GameLogicInstance.Init ();
		}
		bAreadyBegin = true;
	}

	public GameObject m_GuidanceObj;
	/// <summary>
	/// Runs only while no view exists. The view is registered as a window so GetTarget can reach
	/// its fields, and ConfirmBtn is bound to step 1. UpdateGuidanceStep then moves step from 0 to
	/// 1 with no delay, and effect 203 is loaded to build the arrow trail.
	/// </summary>
	public void OnStartGuide(Transform Container_Center)
	{
		if ( Instance.m_GuidanceObj == null)
		{
			OpenUIGuidanceView(Container_Center);

			Instance.OnRegisterWindowView( UIASSETS_ID.UIGuidanceView , m_UIGuidanceView);
			m_UIGuidanceView.OnConfirmCallBack = OnConfirmCallBack;
			OnRegisterGuidanceObj();

			UpdateGuidanceStep( CurrGuidanceObj , 0 , true);

			CreateGuidedMissileEffect( 203);
		}
	}

	public UIGuidanceView m_UIGuidanceView;
	private void OpenUIGuidanceView( Transform Container_Center)
	{
		GameObject obj = GameObject.Instantiate(Resources.Load("UI/UIGuidanceView")) as GameObject;
		m_GuidanceObj = obj;
		
		// The view is parented to the container and its local transform is reset, so it sits at
		// the container's origin with unit scale.
		m_GuidanceObj.transform.parent = Container_Center;
		
		m_GuidanceObj.transform.localPosition = Vector3.zero;
		m_GuidanceObj.transform.localRotation = Quaternion.identity;
		m_GuidanceObj.transform.localScale = Vector3.one;
		
		m_UIGuidanceView = obj.GetComponent<UIGuidanceView>();
	}

	/// <summary>
	/// Hides all guide UI, re-enables every battle button and the owner's control, and raises
	/// bStartListTreasure so the random box field is spawned.
	/// </summary>
	private void CloseAllGuidanceView()
	{
		if(effect_xinshou_parent != null)
		{
			GameObject.Destroy(effect_xinshou_parent);
		}

		bStartListTreasure = true;
		m_UIGuidanceView.SetDialogBox(false,0);
		m_UIGuidanceView.SetPointTo(false);
		m_UIGuidanceView.SetOperateExplain(false);
		m_UIGuidanceView.Setshade(false);
		UISingleton<BattleCtrl>.Instance.SetBtnMomentMove(true);
		UISingleton<BattleCtrl>.Instance.SetBtnSpecialSkill(true);
		UISingleton<BattleCtrl>.Instance.SetBtnSpecialSkill3(true);
		UISingleton<BattleCtrl>.Instance.SetBtnSelfBlastSkill(true);

		m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(true);
		m_CarBehaviourOwner.m_CarOperationMgr.SetCanCarRotate(true);
	}

	private void OnStartBattleToAI()
	{
		m_CarBehaviourAI = null;
		bCreateOnlyOneAI = true;
		CreateAICarData(1);
	}

	/// <summary>
	/// Schedules the next step rather than showing it. _steptime is set to the current time, so the
	/// early return fires only when it holds a later time. step is incremented before the config
	/// lookup: with no config, step still advances but nothing is shown. The previous object is
	/// moved back out of GuidanceParent, undoing SetPointToPosition, and toggled off and on to
	/// refresh it. A call at time 10.0 with _showtime 0.5 shows the step on the first frame after
	/// 10.5.
	/// </summary>
	private void UpdateGuidanceStep(GameObject previousObj  = null , float _showtime = 0 , bool immediately = true)
	{
		if( Time.time < _steptime )
		{
			return;
		}

		_steptime = Time.time;

		step++;

		GuidanceConfig config = SingletonTable<GuidanceConfigManager>.Instance.GetItem(step);
		if(config == null)
		{
			return;
		}

		if(previousObj != null)
		{
			previousObj.transform.parent = m_UIGuidanceView.GuidanceParent.parent;
			m_UIGuidanceView.GuidanceParent.parent = m_UIGuidanceView.UIRoot.transform;
			m_UIGuidanceView.PointTo.transform.parent = m_UIGuidanceView.UIRoot.transform;
			previousObj.SetActive(false);
			previousObj.SetActive(true);
		}
		Debug.LogError("UIGuidanceMgr:  step = " + step);
		m_CurrConfig = config;
		_showguidancetime = Time.time + _showtime;

		bNextGuidance = true;
	}

	private GuidanceConfig m_CurrConfig = null;
	private bool bNextGuidance = false;
	/// <summary>
	/// Runs once per scheduled step, because clearing bNextGuidance stops Update from calling it
	/// again. Step-specific setup comes first. The config's GuidanceType then picks the UI: 1 is a
	/// dialog with an image, 2 a pointer without shade, 3 a pointer with shade, and anything else
	/// hides the pointer.
	/// </summary>
	private void OnShowCurrGuidance(GuidanceConfig config)
	{
		bNextGuidance = false;
		_guidanceTarget = null;
		ReYunAnalytics.OnBattleGuideEvent(step);
		if(step == 2)
		{
			m_CarBehaviourOwner.m_CarOperationMgr.SetGuidanceVelocity(7.0f,10.0f);
		}

		// Step 3 starts the game, gives control to the player and loads marker effect 202, which
		// Update's distance check turns into an advance.
		if(step == 3)
		{
			CoreGame.Instance.GameLogicInstance.SetGameBegin(true);
			m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(true);
			SetTouchMode ();
			CreateGuidanceTargetObj();
		}

		if(step == 4)
		{
			m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(false);
			CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.SetGuideStartReverse(false);
			CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.SetBackCarReverse(false);
			// Puts the owner car back at birthPoint with angle 100 in both the behaviour and the
			// car owner.
			m_CarBehaviourOwner.SetGuideObjPosition(birthPoint , 100);
			m_CarBehaviourOwner.m_CarOwner.OnGuideUse(birthPoint , 100);
		}

		if(step == 5)
		{
			m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(false);
			m_CarBehaviourOwner.m_CarOperationMgr.SetCanCarRotate(false);
			GuideMessage.Instance.SetHurtValue(100);
			CarEventLogic ball = CoreGame.Instance.GameLogicInstance.GetCar(m_CarBehaviourOwner.playerId);
			// Refills HP and MP to their maxima before the fight, after SetOwnCarCurrMP had zeroed
			// MP.
			CoreGame.Instance.GameLogicInstance.UpdateCarLiftData(m_CarBehaviourOwner.playerId,ball.CarData.maxhp , ball.CarData.maxmp , 0 , 0);
			m_CarBehaviourOwner.m_CarOperationMgr.SetRecoverNormalData();
			UISingleton<BattleCtrl>.Instance.SetBtnMomentMove(true);

			CreateOnlyOneAICarData(100000, 500 , -100);
		}

		if(step == 6)
		{
			// Sets the AI car facing the owner, at the owner's yaw plus 180.
			m_CarBehaviourAI.SetGuideObjPosition(SEVENPoint , m_CarBehaviourOwner.CarGameObj.transform.eulerAngles.y +180 );

			m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(false);

			UISingleton<BattleCtrl>.Instance.SetTouchMoment(false);
			UISingleton<BattleCtrl>.Instance.SetBtnSpecialSkill(true);
		}

		if(step == 7)
		{
			UISingleton<BattleCtrl>.Instance.SetTouchMoment(true);
			UISingleton<BattleCtrl>.Instance.SetBtnMomentMove(false);
			UISingleton<BattleCtrl>.Instance.SetBtnSpecialSkill(false);
			m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(false);
		}

		if(step == 8)
		{
			UISingleton<BattleCtrl>.Instance.SetBtnMomentMove(false);
			UISingleton<BattleCtrl>.Instance.SetBtnSpecialSkill(false);
			UISingleton<BattleCtrl>.Instance.SetBtnSpecialSkill3(true);
			m_CarBehaviourOwner.m_CarOperationMgr.SetCanCarRotate(true);
			m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(true);
			SetRefreshTreasureBox(3);
		}

		if(step == 9)
		{
			m_CarBehaviourAI = null;

			m_CarBehaviourOwner.m_CarOperationMgr.SetCanCarRotate(false);
			m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(false);

			// The second AI car spawns 0.6 s later, through UpdateCreateAIData in Update.
			AIplayerId = 100001;
			AIBaseHp = 500;
			updateAIdataTime = Time.time  + 0.6f;
		}

		if( step == 10)
		{
			m_UIGuidanceView.SetPointTo(false);
			m_UIGuidanceView.SetOperateExplain(false);

			// Step 10 schedules the end view 3 s later and returns before any step UI or next-step
			// prefetch.
			bOverGuidance = true;
			_OverGuidance = Time.time + 3.0f;

			return;
		}

		Vector3 Offset = Vector3.zero;
		if(config!=null)
		{
			if(config.GuidanceType == 1)
			{
				ExplainImgGuidance( config);
			}
			else if(config.GuidanceType == 2)
			{
				PointToGuidance( config,true,false);
			}
			else if(config.GuidanceType == 3)
			{
				PointToGuidance( config,true,true);
			}
			else
			{
				PointToGuidance( config,false,false);
			}
		}

		// The pointer anchors to the object registered for this step; with none, the pointer is
		// hidden.
		GameObject CurrGuideObj = GetGuideObj(step, 0);

		if(CurrGuideObj != null)
		{
			this.CurrGuidanceObj = CurrGuideObj;
			SetPointToPosition( CurrGuideObj , Offset );
		}
		else
		{
			this.CurrGuidanceObj = null;
			SetPointTo(false);
		}

		// m_NextStepObj is cleared so Update keeps trying to resolve the next step's object until
		// its window has registered.
		m_NextConfig = SingletonTable<GuidanceConfigManager>.Instance.GetItem(step + 1);
		m_NextStepObj = null;
	}

	private void UpdateCreateAIData()
	{
		// AIplayerId -1 means no AI spawn is pending. Step 9 sets the id, HP and due time.
		if(AIplayerId != -1 && Time.time > updateAIdataTime)
		{
			CreateOnlyOneAICarData(AIplayerId, AIBaseHp , (int)m_CarBehaviourOwner.CarGameObj.transform.eulerAngles.y + 180);
			GuideMessage.Instance.SetHurtValue(200);
			AIplayerId = -1;
		}
	}

	public void Update(){


		if(StopGuidance)
		{
			return;
		}

		if(CoreGame.Instance.GameLogicInstance == null)
		{
			return;
		}

		// Order matters: pending timers fire first, then the scheduled step is shown, then the
		// next target is resolved, and the owner and AI lookups run last.
		OnOverGuidance();
		UpdateCreateAIData();
		SetEffect_xinshou_jiantou02(_guidanceTarget);
		if(bRefreshTreasureBox && Time.time > _RefreshTime)
		{
			OnRefreshTreasureBox(boxResourceid);
		}

		OnRefreshListTreasureBox();

		// Shows the step scheduled by UpdateGuidanceStep once its delay has passed.
		if(bNextGuidance && Time.time > _showguidancetime)
		{
			OnShowCurrGuidance(m_CurrConfig);
		}

		if(m_NextStepObj == null && m_NextConfig!=null && m_NextConfig.UIButton!=null  && m_NextConfig.UIButton != string.Empty &&  m_NextConfig.UIButton != string.Empty )
		{
			// "ETCJoystick" is never resolved. While that config is pending, this block repeats
			// every frame without registering anything.
			if(m_NextConfig.UIButton == "ETCJoystick")
			{
				m_NextStepObj = null;
			}
			else
			{
				m_NextStepObj = GetTarget((UIASSETS_ID)m_NextConfig.UISystem ,m_NextConfig.UIButton);
			}

			if(m_NextStepObj != null)
			{
				RegisterGuidance( (short)(step + 1 ) , m_NextStepObj);
				m_NextConfig = null;
			}
		}

		// Picks up the owner car's behaviour once game logic creates it. The flag below defers
		// locking control until its operation manager exists.
		if(CoreGame.Instance.GameLogicInstance.CarOwner != null && m_CarBehaviourOwner == null)
		{
			m_CarBehaviourOwner = CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour;
			bCarOperationMgr = true;
		}

		if(bCarOperationMgr)
		{
			if(m_CarBehaviourOwner!=null && m_CarBehaviourOwner.m_CarOperationMgr!=null )
			{
				m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(false);
				SetOwnCarCurrMP();
				bCarOperationMgr = false;
			}
		}

		if(bCarBack && Time.time > _CarBackTime)
		{
			UpdateGuidanceStep( CurrGuidanceObj , 0.2f , true);
			bCarBack = false;
		}

		// Within 4 units of the marker, OnReachTargetObj advances the step and destroys the
		// marker, which ends this check.
		if( m_CarBehaviourOwner!= null && GuidanceTargetObj != null)
		{
			float distance = Vector3.Distance( m_CarBehaviourOwner.CarGameObj.transform.position, GuidanceTargetObj.transform.position);
			if(distance<4)
			{
				OnReachTargetObj();
			}
		}

		if(m_CarBehaviourAI == null && bCreateOnlyOneAI)
		{
			// Gives SetAIBaseCarData a 0.4 s delay before it marks the fresh AI car.
			_setdatatime = Time.time + 0.4f;
			m_CarBehaviourAI = CoreGame.Instance.GameLogicInstance.GetCar(_aiuserId).m_CarBehaviour;
		}

		if(m_CarBehaviourAI != null && bCreateOnlyOneAI )
		{
			if(m_CarBehaviourAI.m_CarOperationMgr!=null)
			{
				SetAIBaseCarData();
			}
		}

		SetAIMoreCarData();

		// Hides the touch-mode explanation once, as soon as the battle view exists.
		if(UISingleton<BattleCtrl>.Instance.m_UIBattleView != null && bRankinglistPanelItem)
		{
			UISingleton<BattleCtrl>.Instance.SetTouchModeExplain(false);
			bRankinglistPanelItem = false;
		}
	}

	private int boxResourceid;
	/// <summary>
	/// Schedules a single box spawn 0.8 s later. OnRefreshTreasureBox clears the flag, so it fires
	/// once.
	/// </summary>
	private void SetRefreshTreasureBox(int _boxResourceid)
	{
		boxResourceid = _boxResourceid;
		bRefreshTreasureBox = true;
		_RefreshTime = Time.time + 0.8f;
	}


	private bool bRankinglistPanelItem = true;
	/// <summary>
	/// Freezes the AI car every frame. After the delay it makes that car the arrow trail's target,
	/// attaches effect 201 to it and stops this routine.
	/// </summary>
	private void SetAIBaseCarData()
	{
		m_CarBehaviourAI.m_CarOperationMgr.SetCanOperation(false);
		if(Time.time > _setdatatime)
		{
			_guidanceTarget = m_CarBehaviourAI.CarGameObj;
			
			CreateGuidedMissileEffect( 201);

			bCreateOnlyOneAI = false;
		}
	}

	private bool bBattleAI = false;
	/// <summary>
	/// Collects the behaviours of cars in userIdLst as they appear, freezing each one, and contain
	/// stops duplicates. Once every id is collected, each car gets guidance velocity, the hurt
	/// value is set to 500, and bBattleAI ends the work.
	/// </summary>
	private void SetAIMoreCarData()
	{
		if(bBattleAI)
		{
			return;
		}

		if(userIdLst == null)
		{
			return;
		}

		if(userIdLst.Count == battleLstAI.Count)
		{
			for(int i = 0 ; i  < battleLstAI.Count ; i++)
			{
				battleLstAI[i].m_CarOperationMgr.SetGuidanceVelocity(5.0f , 10);
			}

			bBattleAI = true;
			GuideMessage.Instance.SetHurtValue(500);
			return;
		}

		for(int i = 0;i <userIdLst.Count ; i++)
		{
			CarBehaviour car = CoreGame.Instance.GameLogicInstance.GetCar(userIdLst[i]).m_CarBehaviour;

			if(car!=null && car.m_CarOperationMgr != null)
			{
				if(!contain(userIdLst[i]))
				{
					battleLstAI.Add(car);
					car.m_CarOperationMgr.SetCanOperation(false);
				}
			}
		}
	}

	private string effect_name = string.Empty;

	private void OnReachTargetObj()
	{
		if(StopGuidance)
		{
			return;
		}

		// The next step is shown 0.5 s later. Unloading by effect_name relies on it still naming
		// the marker's asset.
		UpdateGuidanceStep(CurrGuidanceObj , 0.5f , true);
		GameObject.Destroy(GuidanceTargetObj);
		AssetInfoMgr.Instance.DeleteAssetBundle(effect_name, true);
		GuidanceTargetObj = null;
	}

	public void OnEatTreasureBox()
	{
		// Boxes eaten at step 15 or later do not advance the tutorial.
		if(step >= 15)
		{
			return;
		}

		m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(false);
		UpdateGuidanceStep(CurrGuidanceObj , 0.5f , true);
	}

	public void OnReleaseSkillsFinish(int playerId)
	{
		if(StopGuidance)
		{
			return;
		}

		if(playerId != CoreGame.Instance.ClientPlayerInstance.playerID)
		{
			return;
		}

		if(m_CarBehaviourOwner == null || m_CarBehaviourOwner.m_CarEventLogic == null)
		{
			return;
		}

		// Only the owner's skills at steps 6 and 9 count, and only when CurrGuidanceObj is
		// registered for the current step.
		if(step == 6 || step == 9)
		{
			if(ExecuteGuidanceStep( CurrGuidanceObj ))
			{
				UpdateGuidanceStep( CurrGuidanceObj , 1.5f , true  );
			}
		}
	}

	public void OnBeforeCollisionEnter(Collision collision)
	{
		if(StopGuidance)
		{
			return;
		}

		CarEvent clickEvent = collision.transform.GetComponent<CarEvent>();
		// At step 5 only a hit on a CarEvent object during a normal attack advances. The delay
		// scales with frame time: 0.016 s × 50 gives 0.8 s.
		if( clickEvent!=null && step == 5)
		{
			if(!m_CarBehaviourOwner.m_CarOperationMgr.bNormalAttack)
			{
				return;
			}

			if(ExecuteGuidanceStep( CurrGuidanceObj ) )
			{
				UpdateGuidanceStep( CurrGuidanceObj ,  Time.deltaTime * 50 , true  );
			}
		}
	}

	private bool bOverGuidance = false;
	private float _OverGuidance = 0;
	private void OnOverGuidance()
	{
		// Fires once, 3 s after step 10. It locks every control, shows the end view and binds its
		// confirm button to leave the tutorial.
		if(bOverGuidance && Time.time > _OverGuidance)
		{
			UISingleton<BattleCtrl>.Instance.SetBtnMomentMove(false);
			UISingleton<BattleCtrl>.Instance.SetBtnSpecialSkill(false);
			UISingleton<BattleCtrl>.Instance.SetBtnSpecialSkill3(false);
			m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(false);

			m_UIGuidanceView.SetGuideOverView(true);
			UIEventListener.Get(m_UIGuidanceView.OverConfirmBtn).onClick = OnOverGuidanceToMain;

			bOverGuidance = false;
		}
	}

	public void OnOverGuidanceToMain(GameObject obj)
	{
		// StopGuidance is set first so Update stops before the battle exits and the references are
		// cleared.
		StopGuidance = true;
		CoreGame.Instance.ExitBattle(CoreGame.Instance.ClientPlayerInstance.playerID);
		ResetData();
		ReYunAnalytics.OnBattleFinishGuide();
	}

	private List<CarBehaviour> battleLstAI = new List<CarBehaviour>();
	private bool contain(int playerId)
	{
		for(int i = 0 ; i  < battleLstAI.Count ; i++)
		{
			if(playerId == battleLstAI[i].playerId)
			{
				return true;
			}
		}
		return  false;
	}

	public void OnReceiveClickEvent(GameObject obj)
	{
		OnGuidanceClickEvent(obj);
	}

	public void OnClickSkillBtn()
	{
		if(StopGuidance)
		{
			return;
		}

		// Each skill step unlocks the owner's movement when the skill button is pressed. Steps 6
		// and 9 also need the AI car to be present.
		if(step == 5)
		{
			m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(true);
		}
		if(step == 6 && m_CarBehaviourAI!=null)
		{
			GuideMessage.Instance.SetHurtValue(500);
			m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(true);
		}
		//第二次使用技能

		if(step == 9 && m_CarBehaviourAI!=null)
		{
			m_CarBehaviourOwner.m_CarOperationMgr.SetCanOperation(true);
		}
	}

	public void OnRegisterWindowView( UIASSETS_ID type , MonoBehaviour WindowView)
	{
		if(StopGuidance)
		{
			return;
		}

		// The first view registered for an id wins, unless the stored entry now compares equal to
		// null, as a destroyed Unity object does.
		if(!m_WindowViewDic.ContainsKey(type) )
		{
			m_WindowViewDic.Add(type , WindowView);
		}
		else if(m_WindowViewDic[type] == null)
		{
			m_WindowViewDic[type] = WindowView;
		}

		//首次进入游戏
		if(type == UIASSETS_ID.UIBattlepanel)
		{
			UISingleton<BattleCtrl>.Instance.SetBtnSpecialSkill(false);
			UISingleton<BattleCtrl>.Instance.SetBtnMomentMove(false);
			UISingleton<BattleCtrl>.Instance.SetBtnSpecialSkill3(false);
			UISingleton<BattleCtrl>.Instance.SetBtnQuitBureau(false);
			UISingleton<BattleCtrl>.Instance.SetCameraviewbtn(false);
			UISingleton<BattleCtrl>.Instance.SetBtnSelfBlastSkill(false);
		}
	}

	private GameObject GetGuideObj( int step, int childstep)
	{
		GameObject _obj = null;
		if(stepDic.ContainsKey(step))
		{
			List<GuidanceStep> lst = stepDic[step];
			_obj = GetObj(lst, childstep);
		}

		return _obj;
	}

	/// <summary>
	/// Has no early exit, so when several entries share a child index the last one wins.
	/// </summary>
	private GameObject GetObj(List<GuidanceStep> lst , int _childstep)
	{
		GameObject _returnObj = null;

		for(int i = 0 ; i < lst.Count ; i++)
		{
			if(lst[i].childstep == _childstep)
			{
				_returnObj = lst[i].obj;
			}
		}

		return _returnObj;
	}

	/// <summary>
	/// Returns every step key under which the object is registered, once per registration.
	/// </summary>
	private List<int> GetStepsByObj(GameObject _obj)
	{
		List<int> lstint = new List<int>();

		foreach (KeyValuePair<int, List<GuidanceStep>> kvp in stepDic)//遍历整个词典
		{
			int key = kvp.Key;
			List<  GuidanceStep > list = kvp.Value;

		   	for(int i = 0 ; i < list.Count ; i++)
			{
				GameObject guideObj = list[i].obj;
				if(_obj == guideObj)
				{
					lstint.Add(key);
				}
		   }
		}
		return  lstint;
	}

	/// <summary>
	/// True when the object is registered for the current step. Callers use it to make sure an
	/// event belongs to the step now shown.
	/// </summary>
	private bool ExecuteGuidanceStep(GameObject _obj)
	{
		bool bExecute = false;

		List<int> lst = GetStepsByObj( _obj);

		for(int j = 0 ; j < lst.Count ; j ++)
		{
			if(lst[j] == step)
			{
				bExecute = true;
				break;
			}
		}

		return bExecute;
	}

	public  void OnGuidanceClickEvent(GameObject _obj)
	{
		// Joystick and skill-aim inputs report clicks too, and they are ignored so that dragging
		// them never advances a step.
		if(UISingleton<BattleCtrl>.Instance.updateMoveJoystick != null && _obj == UISingleton<BattleCtrl>.Instance.updateMoveJoystick.gameObject)
		{
			return;
		}

		SkillAimTouchCotrol touchControl = _obj.GetComponent<SkillAimTouchCotrol>();
		if(touchControl != null)
		{
			return;
		}

		bool bExecute = false;

		float delaytime = 0.02f;

		// Only entries for the current step are checked. The first object that matches advances
		// the step after 0.02 s.
		foreach (KeyValuePair<int, List<GuidanceStep>> kvp in stepDic)//遍历整个词典
		{
			int key = kvp.Key;
			if(key!=step)
			{
				continue;
			}
			
			if( bExecute)
			{
				break;
			}

			List<  GuidanceStep > list = kvp.Value;
			for(int i = 0 ; i < list.Count ; i++)
			{
				GameObject guideObj = list[i].obj;
				if(_obj == guideObj)
				{
					UpdateGuidanceStep( _obj , delaytime , true  );
					bExecute = true;
					break;
				}
			}
		}
	}

	private void SetPointToPosition(GameObject CurrGuideObj , Vector3 Offset)
	{
		if(CurrGuideObj != null)
		{
			// GuidanceParent moves under the target's parent with an identity local transform, so
			// the target's localPosition is valid inside it. The target and the pointer are then
			// reparented beneath it. UpdateGuidanceStep undoes this when the step ends.
			Transform parent = CurrGuideObj.transform.parent;
			m_UIGuidanceView.GuidanceParent.parent = parent;
			m_UIGuidanceView.GuidanceParent.localPosition = Vector3.zero;
			m_UIGuidanceView.GuidanceParent.localRotation = Quaternion.identity;
			m_UIGuidanceView.GuidanceParent.localScale = Vector3.one;

			CurrGuideObj.transform.parent = m_UIGuidanceView.GuidanceParent;
			m_UIGuidanceView.PointTo.transform.parent = m_UIGuidanceView.GuidanceParent;
			m_UIGuidanceView.SetPointToPosition(CurrGuideObj.transform.localPosition + Offset);
		}
		else
		{
			m_UIGuidanceView.GuidanceParent.parent = m_UIGuidanceView.UIRoot.transform;
			m_UIGuidanceView.PointTo.transform.parent = m_UIGuidanceView.UIRoot.transform;
			m_UIGuidanceView.SetPointToPosition(PointPos + Offset);
		}

		m_UIGuidanceView.GuidanceParent.gameObject.SetActive(false);
		m_UIGuidanceView.GuidanceParent.gameObject.SetActive(true);
	}

	private void ExplainImgGuidance(GuidanceConfig config)
	{
		// Dialog style 2 with the step's icon, shade on and pointer off.
		m_UIGuidanceView.SetDialogBox(true, 2);
		m_UIGuidanceView.SetIconDialog2(step);
		m_UIGuidanceView.SetOperateExplain(false);
		m_UIGuidanceView.SetPointTo(false);
		m_UIGuidanceView.Setshade(true);
		m_UIGuidanceView.SetlblDialog(config.Dialog);
		m_UIGuidanceView.SetExplainImg(config.ExplainImg);
	}

	private void PointToGuidance(GuidanceConfig config , bool bPointTo = true , bool bshade = false)
	{
		SetPointToGuidance(bPointTo, bshade);
		m_UIGuidanceView.SetlblExplain(config.Dialog);
	}

	private void SetPointToGuidance(bool bPointTo = true , bool bshade = false)
	{
		m_UIGuidanceView.SetDialogBox(false, 0);
		m_UIGuidanceView.Setshade(bshade);
		m_UIGuidanceView.SetOperateExplain(true);
		m_UIGuidanceView.SetPointTo(bPointTo);
	}

	private void SetPointTo(bool bPointTo)
	{
		m_UIGuidanceView.SetPointTo(bPointTo);
	}

	/// <summary>
	///  将需要引导的目标对象 与进入步骤 绑定
	/// </summary> 
	public void OnRegisterGuidanceObj()
	{
		//step = 1 //注册 关闭 消息框时点击相应的对象
		RegisterGuidance(1 , m_UIGuidanceView.ConfirmBtn);
	}

	/// <summary>
	/// childindex -1 means no child click is set.
	/// </summary>
	private void RegisterGuidance(short _step, GameObject obj, int childindex = -1)
	{
		if(StopGuidance)
		{
			return;
		}

		RegisterGuidance( _step , new GuidanceStep(obj), childindex);
	}

	private void RegisterGuidance( short _step , GuidanceStep _GuidanceStep ,int index = -1)
	{
		// Each object gets only one click monitor, and its clicks route to OnReceiveClickEvent.
		// One object can still be listed under several steps.
		if(_GuidanceStep.obj.GetComponent<UIGuidanceMonitorClick>() ==  null)
		{
			UIGuidanceMonitorClick monitorClick =  _GuidanceStep.obj.AddComponent<UIGuidanceMonitorClick>();
			monitorClick.OnClickCallBack = OnReceiveClickEvent;

			if(index != -1)
			{
				monitorClick.SetChildClick(index);
			}
		}

		if(stepDic.ContainsKey(_step))
		{
			stepDic[_step].Add(_GuidanceStep);
		}
		else
		{
			List<GuidanceStep> lst = new List<GuidanceStep>();
			lst.Add(_GuidanceStep);
			stepDic.Add(_step , lst);
		}
	}

	/// <summary>
	/// Step number to the objects whose click can complete that step.
	/// </summary>
	private Dictionary<int , List<GuidanceStep>> stepDic = new Dictionary<int, List<GuidanceStep>>();


	private GameObject GetTarget( UIASSETS_ID _UIASSETS_ID , string name)
	{
		if(name == null || name == string.Empty ||  name == string.Empty )
		{
			return null;
		}

		if(m_WindowViewDic.ContainsKey(_UIASSETS_ID ))
		{
			// Reads a public instance field named by the config from the registered view's class
			// and casts it to GameObject.
			Type objtype = m_WindowViewDic[_UIASSETS_ID].GetType();
			
			FieldInfo fieldinfo = objtype.GetField(name);

			object fieldValue = fieldinfo.GetValue(m_WindowViewDic[_UIASSETS_ID]);

			return (GameObject)fieldValue; 
		}

		return null;
	}

	private void CreateGuidanceTargetObj()
	{
		CreateGuidedMissileEffect(202);
	}

	private void CreateGuidedMissileEffect( int effectId)
	{
		// If the effect id has no data, effect_name keeps its previous value. The asset loads
		// asynchronously, and the effect id travels in ParamData so the callback can tell what to
		// build.
		EffectData data = SingletonTable<EffectDataManager>.Instance.GetItem(effectId);
		if(data != null)
		{
			effect_name = data.ResourceName;
		}
		AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effect_name, LoadCarAssetCallBack, new ParamData(effectId));
	}

	private void LoadCarAssetCallBack(Object asset , ParamData param)
	{
		if( null == asset )
		{
			return;
		}

		int effectId = param.iParam;

		// Effect 202 is the target marker. Its position comes from targetPositions[pointindex]
		// while the index is in range. Each marker created moves pointindex on by one.
		if(effectId == 202)
		{
			GuidanceTargetObj = Object.Instantiate(asset) as GameObject;

			Vector3 forwardVec = m_CarBehaviourOwner.CarGameObj.transform.forward  + m_CarBehaviourOwner.CarGameObj.transform.right * pointindex;   
			float pos_x = m_CarBehaviourOwner.CarGameObj.transform.position.x + forwardVec.x*6;
			float pos_z = m_CarBehaviourOwner.CarGameObj.transform.position.z + forwardVec.z*6;

			if(pointindex < targetPositions.Length)
			{
				Vector3 point = targetPositions[pointindex];
				GuidanceTargetObj.transform.localPosition = point;
			}
			_guidanceTarget = GuidanceTargetObj;
			pointindex ++;
		}
		else if(effectId == 201)
		{
			// Effect 201 is attached to the AI car at its origin so it follows that car.
			GameObject atobj = Object.Instantiate(asset) as GameObject;
			atobj.transform.parent = m_CarBehaviourAI.CarGameObj.transform;
			atobj.transform.localPosition = Vector3.zero;
			atobj.transform.localRotation = Quaternion.identity;
			atobj.transform.localScale = Vector3.one;
		}
		else if(effectId == 203)
		{
			effect_xinshou_jiantou02 = Object.Instantiate(asset) as GameObject;
			SetEffect_xinshou_jiantou02();
		}
	}

	GameObject effect_xinshou_jiantou02 = null;

	private GameObject effect_xinshou_parent = null; 
	private GameObject _guidanceTarget = null;

	/// <summary>
	/// Builds 40 copies of the arrow under a holder at the world origin, one unit apart along the
	/// holder's back and 0.1 up: child i sits at (0, 0.1, -i). The holder stays hidden until a
	/// target exists.
	/// </summary>
	private void SetEffect_xinshou_jiantou02()
	{
		if(effect_xinshou_parent == null)
		{
			effect_xinshou_parent = new GameObject("effect_xinshou_parent");
			effect_xinshou_parent.transform.position = Vector3.zero;
			effect_xinshou_parent.transform.rotation = Quaternion.identity;
		}

		for(int i = 0 ; i<40;i++)
		{
			GameObject tmpObj = GameObject.Instantiate(effect_xinshou_jiantou02); 

			tmpObj.SetActive(true);
			tmpObj.transform.parent =effect_xinshou_parent.transform;
			tmpObj.transform.localPosition = - effect_xinshou_parent.transform.forward * i + new Vector3(0,0.1f,0);
			tmpObj.transform.localRotation = Quaternion.identity;
		}

		effect_xinshou_parent.SetActive(false);
	}

	/// <summary>
	/// Runs every frame. With no target it hides the trail. Otherwise the holder is placed on the
	/// target and turned so its forward runs from car to target, so the children extend back toward
	/// the car. Children farther from the target than the car are hidden: at 7.5 units, children 0
	/// to 7 show.
	/// </summary>
	private void SetEffect_xinshou_jiantou02(GameObject guidanceTarget)
	{
		if(_guidanceTarget == null)
		{
			if(effect_xinshou_parent != null  && effect_xinshou_parent.activeInHierarchy)
			{
				effect_xinshou_parent.SetActive(false);
			}
			return;
		}
		float distance = Vector3.Distance(guidanceTarget.transform.position , m_CarBehaviourOwner.CarGameObj.transform.position);
		Vector3 dir = guidanceTarget.transform.position - m_CarBehaviourOwner.CarGameObj.transform.position;
		dir.Normalize();

		int num = (int)distance;

		Quaternion q = Quaternion.FromToRotation(Vector3.forward, dir);

		if(effect_xinshou_parent!=null)
		{
			if(!effect_xinshou_parent.activeInHierarchy)
			{
				effect_xinshou_parent.SetActive(true);
			}

			effect_xinshou_parent.transform.position = guidanceTarget.transform.position;
			effect_xinshou_parent.transform.rotation = q;

			for(int i = 0 ; i <  effect_xinshou_parent.transform.childCount ; i ++)
			{
				GameObject tmpObj = effect_xinshou_parent.transform.GetChild(i).gameObject;
				float distanceChild = Vector3.Distance(tmpObj.transform.position , guidanceTarget.transform.position);

				if(distanceChild > distance)
				{
					if(tmpObj.activeInHierarchy)
					{
						tmpObj.SetActive(false);
					}
					continue;
				}

				if(!tmpObj.activeInHierarchy)
				{
					tmpObj.SetActive(true);
				}
			}
		}
	}

	private void OnRefreshTreasureBox(int resourceid)
	{
		treasureboxdata[] datalists = new treasureboxdata[1];
		treasureboxdata data = new treasureboxdata();
		data.id = resourceid;
		data.resourceid = resourceid;
		// Places one box 6 units ahead of the owner, with coordinates cut to integers. id and
		// resourceid both take the given value, which is 3 at step 8.
		data.pos_x = (int)(m_CarBehaviourOwner.CarGameObj.transform.position.x + m_CarBehaviourOwner.CarGameObj.transform.forward.x * 6);
		data.pos_z = (int)(m_CarBehaviourOwner.CarGameObj.transform.position.z + m_CarBehaviourOwner.CarGameObj.transform.forward.z * 6);

		datalists[0] = data;
		TreasureBoxManager.Instance().UpdateTreasureBoxLst(datalists , 0);
		bRefreshTreasureBox = false;
	}

	public int getresourceid(int Id)
	{
		for(int i = 0 ; i< lstbox.Count ;i++)
		{
			if(lstbox[i].id == Id)
			{
				return lstbox[i].resourceid;
			}
		}
		// -1 means the id is not among the listed boxes.
		return -1;
	}

	/// <summary>
	/// Removes the box, then places the listed box with that id again at a random point inside the
	/// road bounds. The integer Random.Range excludes x1 and z1.
	/// </summary>
	public void SetRefreshRemove(int Id)
	{
		TreasureBoxManager.Instance().RemoveItem(Id);
		Vector3 newPos = Vector3.zero;
		for(int i = 0 ; i< lstbox.Count ;i++)
		{
			if(lstbox[i].id == Id)
			{
				int x = UnityEngine.Random.Range(x0,x1);
				int z = UnityEngine.Random.Range(z0,z1);
				lstbox[i].pos_x = x;
				lstbox[i].pos_z = z;
				treasureboxdata[] datalists = new treasureboxdata[1];
				datalists[0] = lstbox[i];
				TreasureBoxManager.Instance().UpdateTreasureBoxLst(datalists,0);
				break;
			}
		}
	}

	private LeveldistrictinfoData _leveldistrictinfoData = null;
	/// <summary>
	/// Spawns the random box field once. The map's roadSize holds x0,z0,x1,z1, and only a four-part
	/// value is used. It creates boxes with ids 100 to 109: even indices use lastresourceid (3) and
	/// odd indices use 24. Once _leveldistrictinfoData is set, later frames do nothing.
	/// </summary>
	private void OnRefreshListTreasureBox()
	{
		if(!bStartListTreasure)
		{
			return;
		}
		if(Time.time < timeListTreasure )
		{
			return;
		}

		if( _leveldistrictinfoData == null)
		{
			_leveldistrictinfoData = SingletonTable<LeveldistrictinfoDataManager>.Instance.GetItem(CoreGame.Instance.MapID);
			string[] sizes = _leveldistrictinfoData.roadSize.Split(new char[]{','});
			if(sizes.Length == 4)
			{
				x0 = int.Parse(sizes[0]);
				z0 = int.Parse(sizes[1]);
				x1 = int.Parse(sizes[2]);
				z1 = int.Parse(sizes[3]);

				for( int i = 0 ; i < 10 ; i++ )
				{
					int x = UnityEngine.Random.Range(x0,x1);
					int z = UnityEngine.Random.Range(z0,z1);
					treasureboxdata data = new treasureboxdata();
					data.id = 100 + i;

					if(i % 2 == 0)
					{
						data.resourceid = lastresourceid;
					}
					else
					{
						data.resourceid = 24;
					}

					data.pos_x =  x;
					data.pos_z = z;
					lstbox.Add(data);
				}
					TreasureBoxManager.Instance().UpdateTreasureBoxLst( lstbox.ToArray(),0);
			}
		}
	}
	private int _boxposindex = 0;
	private int x0 = 0;
	private int z0 = 0;
	private int x1 = 0;
	private int z1 = 0;

	private float timeListTreasure = 0;
	private int lastresourceid = 3;

	private float updateAIdataTime = 0;
	private int AIplayerId = -1;

	private int AIBaseHp = 0;

	/// <summary>
	/// Fills one car's spawn record. The maximum MP and speed come from the attribute row, with
	/// speed truncated to an integer.
	/// </summary>
	private battledata GetBattledata(BumperCarAttribute attribute , int playerId , int carId  , int team , int ai ,
	                                 int basehp,  float pos_x , float pos_z , int angle)
	{
		string name = "   ";

		battledata data = new battledata();
		data.playerid = playerId;
		data.carid = carId;
		data.team = team;
		data.ai = ai;

		data.username = name;
		data.usernamelength = (uint)data.username.Length;

		data.pos_x = pos_x;
		data.pos_z = pos_z;
		data.angle = angle;

		data.ownerid = CoreGame.Instance.ClientPlayerInstance.playerID;
		data.roleid = attribute.role;

		data.maxhp = basehp;
		data.maxmp = attribute.baseMP;
		data.speed = (int)attribute.baseVel;
		data.SprintRange = 10;

		//取推荐技能
		// The second entry of the comma list sets the ranges and cooldown. Type 1 skills use
		// damagerange as their attack range; the others use distance.
		string[] skillEntries = attribute.skills.Split(new char[]{','});
		if(skillEntries.Length >= 2)
		{
			int skillid = int.Parse(skillEntries[1]);
			SkillConfig skillconfig = SingletonTable<SkillConfigManager>.Instance.GetItem(skillid);
			if(skillconfig != null)
			{
				if(skillconfig.type == 1)
				{
					data.SkillAttackRange = skillconfig.damagerange;
				}
				else
				{
					data.SkillAttackRange = skillconfig.distance;
				}
				data.BulletHurtRange = skillconfig.damagerange; 
				data.SkillCDTime = skillconfig.cdtime;	
			}
		}
		
		// Copies the first 12 skill ids, padding with 0: "5,7" gives [5,7,0,…,0]. int.Parse throws
		// on any non-numeric entry.
		int[]  skillids = new int[12];
		for(int i = 0 ; i < skillids.Length ; i ++)
		{
			if(i < skillEntries.Length)
			{
				int skillid = int.Parse(skillEntries[i]);
				skillids[i] = skillid;
			}
			else
			{
				skillids[i] = 0;
			}
		}
		
		
		data.skills = skillids; 
		return data;
	}

	private void SetTouchMode()
	{
		UISingleton<BattleCtrl>.Instance.SetTouchModeExplain(false);
	}

	private bool bSetCurrMP = true;
	/// <summary>
	/// Runs once per run. Update calls it when the owner's operation manager appears, keeping
	/// maximum HP and setting MP to 0.
	/// </summary>
	public  void  SetOwnCarCurrMP()
	{
		if(StopGuidance)
		{
			return;
		}

		if(CoreGame.Instance.GameLogicInstance.CarOwner != null  &&  bSetCurrMP)
		{
			CarEventLogic ball = CoreGame.Instance.GameLogicInstance.GetCar(m_CarBehaviourOwner.playerId);
			CoreGame.Instance.GameLogicInstance.UpdateCarLiftData(m_CarBehaviourOwner.playerId,ball.CarData.maxhp , 0  , 0 , 0);
			bSetCurrMP = false;
		}
	}

	/// <summary>
	/// Drops references and restores defaults without destroying any objects. step, balreadyLogin
	/// and StopGuidance are managed by the callers.
	/// </summary>
	public void ResetData()
	{
		m_CurrConfig = null;
		m_NextStepObj = null;
		m_NextConfig = null;

		GuidanceTargetObj = null;
		CurrGuidanceObj = null;
		m_CarBehaviourAI = null;
		m_CarBehaviourOwner = null;

		TransparencyWall = null;
		effect_xinshou_jiantou02 = null;
		userIdLst = null;
		bBattleAI = false;

		m_UIGuidanceView = null;
		m_GuidanceObj = null;

		bOverGuidance = false;
		_OverGuidance = 0;
		_showguidancetime = 0;
		_steptime = 0;

		bCreateOnlyOneAI = false;
		bRankinglistPanelItem = true;

		_setdatatime = 0;
		pointindex = 0;

		effect_name = string.Empty;

		effect_xinshou_parent = null; 
		_guidanceTarget = null;
		bCarBack = false;
		bEatTreasureBox = false;
		bStepSix = true;

		bCarOperationMgr = false;

		bRefreshTreasureBox = false;
		_RefreshTime = 0;

		_SkillLevel = 0;

		lastresourceid = 3;

		timeListTreasure = 0;
		bStartListTreasure = false;
		updateAIdataTime = 0;
		AIplayerId = -1;
		AIBaseHp = 0;

		stepDic.Clear();
		m_WindowViewDic.Clear();
	}

	/// <summary>
	/// Bound to the view's confirm callback and does nothing. Step 1 advances through the click
	/// monitor on ConfirmBtn instead.
	/// </summary>
	public void OnConfirmCallBack(GameObject obj)
	{
	}

	public void OnCarBack()
	{
	}

	public void OnGemstoneExpFinish(int level)
	{
	}

	public void OnSkillBeAttack(s2c_syn_beattack msg)
	{
	}

	public void OnTargetDie(int userid)
	{
	}
}
