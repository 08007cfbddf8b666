/*
 * Holds the battle state that every game mode shares: the car logic list, the traps, the local
 * player's own car and the camera rig transforms. A mode's Init starts an asset load, and its
 * callback reaches LoadFinsh, which subclasses override. StartGame then resets the flags,
 * initializes each car and binds the camera. Tick and LateUpdate drive the cars and the global
 * managers every frame, and the per-player handlers find a car with GetCar and forward the event
 * to it. EndGame ends in Release, which nulls the car list and the traps, so the object cannot be
 * reused afterwards.
 */
using UnityEngine;
using System;
using ZalviTix;
using System.Collections.Generic;

public class GameLogic : IGameLogic
{
	/// <summary>
	/// Set true by the mode LoadFinsh overrides after they send the ready message, and cleared
	/// again by Release.
	/// </summary>
	private bool _bLoadAssetsReady;
	private bool _bReady;
	private bool _bGameBegin;
	private bool _bGameSettlement;
	public BattleSceneTraps _battletraps;
	/// <summary>
	/// Searched linearly by CarData.playerid in GetCar. Release sets it to null, so nothing that
	/// touches it may run after Release.
	/// </summary>
	protected List<CarEventLogic> _battlecars;

	private ClientPlayer _clientplayer;

	/// <summary>
	/// Filled by LoadCamera from a chain of first children. Any level may stay null if the
	/// hierarchy is shorter.
	/// </summary>
	protected Transform CarParentRoot;
	public Transform CarCameraMove;
	protected Transform CarCameraFowardMove;
	protected Transform CarCameraLeftRightRotate;
	protected Transform CarCameraUpDownRotate;
	public Camera CarCamera;
	protected CarEventLogic _CarOwner;
	public int _add_bossID = 0;

	/// <summary>
	/// Stays at its default value if the map has no table row or its centerpoint has fewer than two
	/// fields.
	/// </summary>
	public Vector3 mapcenterpoint;

	public battledata m_Battledata;

	public GameLogic( ClientPlayer player )
	{
		_clientplayer = player;
		_battletraps = new BattleSceneTraps();
		_bReady = false;
		_battlecars = new List<CarEventLogic>();
		bLoadAssetsReady =  false;
	}

	public void SetReady( bool bReady )
	{
		_bReady = bReady;
	}

	public bool bLoadAssetsReady
	{
		get{return _bLoadAssetsReady;}
		set{_bLoadAssetsReady = value;}

	}

	public bool bReady
	{
		get{return _bReady;}
	}

	public void SetGameBegin( bool bBegin )
	{
		_bGameBegin = bBegin;
	}

	public bool bGameBegin
	{
		get{return _bGameBegin;}
	}

	public void SetCarLogicOwner( CarEventLogic carOwner )
	{
		_CarOwner = carOwner;
	}

	public CarEventLogic CarOwner
	{
		get{return _CarOwner;}
	}

	public virtual void Init()
	{
		
	}

	public virtual void StartGame()
	{
		// Settlement and begin are both cleared, so a fresh start never carries over a previous
		// result.
		CoreGame.Instance._bBattleFinish = (false);
		SetReady(true);
		GameSettlement(false);
		SetGameBegin(false);

		// Cars are initialized before LoadCamera, which ends by handing the rig to CarOwner. The
		// owner therefore has to be set beforehand, for example by InitCarData.
		for(int i = 0; i < _battlecars.Count; i++)
		{
			_battlecars[i].Init(false);
		}

		LoadCamera();
	}

	private void SetMapcenterpoint()
	{
		LeveldistrictinfoData data = SingletonTable<LeveldistrictinfoDataManager>.Instance.GetItem(CoreGame.Instance.MapID);
		if(data == null)
			return;

		// The value is read as "x,z". For example "120,-40" gives (120, _carposition_y, -40).
		// Extra fields are ignored, and int.Parse throws on a field that is not an integer.
		string[] strArray = data.centerpoint.Split(new char[]{','});
		if(strArray.Length >= 2)
		{
			int x = int.Parse(strArray[0]);
			int z = int.Parse(strArray[1]);
			mapcenterpoint = new Vector3(x, CommonDefines._carposition_y, z);
		}
	}

	public virtual void Tick()
	{
		// Traps update first, then each car, then the effect, radar and treasure-box managers.
		_battletraps.Tick();

		for(int i = 0; i < _battlecars.Count; i++)
		{
			_battlecars[i].Update();
		}

		EffectMgr.Instance().Update();
		RadarHintMgr.Instance.Update();
		TreasureBoxManager.Instance().Update();
	}

	public virtual void LateUpdate()
	{
		for(int i = 0; i < _battlecars.Count; i++)
		{
			_battlecars[i].LateUpdate();
		}
	}

	public void LoadAssets()
	{
		SetMapcenterpoint();
		PreloadEffect();
		PreloadUI();
		// The loader calls LoadBattleResourceCallBack when it finishes, and that leads to the
		// mode's LoadFinsh.
		BattleLoadResMgr.Instanece().StartLoadRes(LoadBattleResourceCallBack);
	}

	private void LoadBattleResourceCallBack()
	{
		// The waiting indicator is shown in every mode except career mode.
		if(!CoreGame.Instance.bCareermode())
		{
			UISingleton<LoadingCtrl>.Instance.SetShowWaiting(true);
		}

		LoadFinsh();
	}

	public virtual void LoadFinsh()
	{

	}

	public virtual void AppendCarData(battledata[] items)
	{
		
	}

	public void UnLoadAssets()
	{
		_battletraps.Destroy();
		BattleLoadResMgr.Instanece().UnLoadAsset();
	}

	public virtual void CarDie( int playerid )
	{
		// For the local player's own car, the skill aims are hidden, the cancel button is turned
		// off and the slot-3 skill id is cleared before the car is marked dead.
		if(playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
		{
			if(CarOwner != null)
			{
				CarOwner.HideSkillAimAll();	

				UISingleton<BattleCtrl>.Instance.m_UIBattleView.SetbtnCanelSkill(false);
				UISingleton<BattleCtrl>.Instance.OnReleaseSkill3Finish();
				CarOwner.m_CarSkillOperationMgr.m_SkillId3 = 0;
			}
		}

		HaemalStrandManager.Instance().OnDestroyObj(playerid);
		RadarHintMgr.Instance.OnDestroyObjRadarHint(playerid);
		CarEventLogic carlogic = GetCar(playerid);

		// The base version keeps the car and only changes its visibility. Career mode overrides
		// this to delete it instead.
		carlogic.SetCarDeath(true);
		carlogic.OnDeath_Visble();
	}

	public void Resurrection( int playerid, float x, float y, float z, float angle)
	{
		if( playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
		{
			BattleSoundManager.Play_Battle_Music();
		}
		
		CarEventLogic carlogic = GetCar(playerid);
		
		carlogic.OnResurgence( x, y, z, angle);
		
		// Two checks are used here: the music follows CoreGame's player id, while the sound and
		// game-over close follow _clientplayer.bSelfPlayer.
		if( _clientplayer.bSelfPlayer(playerid))
		{
			SoundTools.PlaySound( SOUND_ID.SOUND_ID_RESURRECTION, false, 1);
			UISingleton<GameOverCtrl>.Instance.CloseGameoverUI();
		}
	}

	public virtual void GameSettlement( bool gameSettlement )
	{
		_bGameSettlement = gameSettlement;
	}

	public bool bGameSettlement
	{
		get{return _bGameSettlement;}
	}

	public virtual void EndGame()
	{
		OnReleaseAll();
	}

	public void OnReleaseAll()
	{
		// UnLoadAssets must run before Release, because it destroys _battletraps and Release then
		// nulls that field.
		OnReleaseSelfAll();
		UnLoadAssets();
		Release();
	}

	public virtual void OnReleaseSelfAll()
	{

	}

	public void Release()
	{
		UISingleton<BattleCtrl>.Instance._battletipsLst.Clear();

		_bGameBegin = false;
		_bReady = false;
		// Each car's OnDestroy runs while the list still exists. The list is cleared and nulled
		// only after that.
		OnDestroyBattleCarAllData();
		_battlecars.Clear();
		_battlecars = null;

		_battletraps = null;

		_CarOwner = null;
		_clientplayer = null;

		CarParentRoot = null;
		CarCameraMove = null;
		CarCameraFowardMove = null;
		CarCameraLeftRightRotate = null;
		CarCameraUpDownRotate = null;
		CarCamera = null;
		RadarHintMgr.Instance.UnLoad();
		bLoadAssetsReady = false;

		// The network client state is cleared and UDP is closed, so a new battle needs a new
		// connection.
		ClientNetWork.Instance().Clear();

		ZalviTix.MyNetWork.CloseUDP();
		CleanUnUsedResources.dealclean();
	}

	private void OnDestroyBattleCarAllData()
	{
		if(_battlecars == null)
			return;

		for(int i = 0; i < _battlecars.Count; i++)
		{
			_battlecars[i].OnDestroy();
		}

	}

	public CarEventLogic GetCar( int playerid )
	{
		// Returns null for a null or empty list or an unknown id. If ids repeat, the first match
		// wins.
		if(_battlecars == null || _battlecars.Count == 0)
			return null;

		for(int i = 0; i <_battlecars.Count;i++)
		{
			if(playerid == _battlecars[i].CarData.playerid)
				return _battlecars[i];
		}
		return null;
	}

	public List<CarEventLogic> GetCars()
	{
		return _battlecars;
	}

	public void AppendCar(CarEventLogic item)
	{
		_battlecars.Add(item);
	}

	public void PlayupgradeEffect( int playerid )
	{
		CarEventLogic carlogic = GetCar(playerid);
	}

	public void InitCarData(battledata[] items)
	{
		if(items == null || items.Length == 0)
			return;
		for( int i = 0; i < items.Length; i++)
		{
			// The first pass matches on userID to pick m_Battledata. The second pass matches on
			// playerID to pick the owner car.
			if(CoreGame.Instance.ClientPlayerInstance.userID == items[i].playerid)
			{
				m_Battledata = items[i];
				break;
			}
		}
		for( int i = 0; i < items.Length; i++)
		{
			// One car logic object is built for every item, including the local player's own.
			CarEventLogic temp = new CarEventLogic();
			temp.CarData = new BattleCarData();
			temp.CarData.SetBattleCarLst(items[i]);

			_battlecars.Add(temp);
			if( items[i].playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
			{
				SetCarLogicOwner(temp);
			}
		}
	}

	public void LoadCamera()
	{		
		// The expected hierarchy is CarCameraRoot, then move, forward, left-right, up-down, and
		// finally the object holding the Camera. At any level without children the method returns
		// early, leaves the deeper fields unset and skips SetOwnerCameraInfo.
		GameObject cameraobj = GameObject.Find("CarCameraRoot");

		CarParentRoot = cameraobj.transform;
	
		if( CarParentRoot.childCount == 0)
			return;

		CarCameraMove = CarParentRoot.GetChild(0);
		if(CarCameraMove.childCount == 0)
			return;

		CarCameraFowardMove = CarCameraMove.GetChild(0);
		if(CarCameraFowardMove.childCount == 0)
			return;

		CarCameraLeftRightRotate = CarCameraFowardMove.GetChild(0);

		if(CarCameraLeftRightRotate.childCount == 0)
			return;

		CarCameraUpDownRotate = CarCameraLeftRightRotate.GetChild(0);

		if(CarCameraUpDownRotate.childCount == 0)
			return;
		
		CarCamera = CarCameraUpDownRotate.GetChild(0).GetComponent<Camera>();


		SetOwnerCameraInfo(false);
	}

	public void SetOwnerCameraInfo(bool resurrection)
	{
		// Note the argument order: the up-down transform is passed before the left-right one.
		CarOwner.m_CarBehaviour.m_CarOwner.SetCameraInfo(
			CarParentRoot, CarCamera, CarCameraMove, CarCameraFowardMove, CarCameraUpDownRotate, CarCameraLeftRightRotate, resurrection);
	}

	public void DealBuffEffectAndState( int buffid, int playerid, bool b)
	{
		CarEventLogic logic = GetCar(playerid);
		// An unknown player, or a car with no buff logic, is silently ignored.
		if(logic == null)
			return;
		if(logic.m_DealBuffLogic == null)
			return;
		logic.m_DealBuffLogic.DealShow(buffid, b);
	}

	public void DealBuffValue(int playerid, int buffid, int value)
	{
	}

	public void UpdateCarLiftData(int playerid, int hp, int mp, int isbuff, int crit = 0)
	{
		CarEventLogic carlogic = GetCar(playerid);
		if(carlogic == null)
			return;

		// Both deltas are taken before SetHP and SetMP, so they measure change against the old
		// values. An MP gain shows a "+" popup, and an MP loss shows nothing.
		float damp = mp - carlogic.GetCurrMP();
		if(damp > 0)
		{
			// A car with no spawned entity shows no popup, but its values and bars are still updated below.
			if(carlogic.CarData.entity != null)
				FlutterCharacter.Instance.AddText(carlogic.CarData.entity.transform, 0, "+" + damp, (int)defineNumberIconName.enum_NumberIconName_HEALTH, 0);
		}
		
		// Example: current HP 500 and new hp 420 give dhp = -80. That plays the hit spark and
		// shows "-80", or the crit-prefixed text when crit is nonzero.
		float dhp = hp - carlogic.GetCurrHP();
		if(dhp > 0)
		{
			if(carlogic.CarData.entity != null)
				FlutterCharacter.Instance.AddText(carlogic.CarData.entity.transform, 0, "+" + dhp, (int)defineNumberIconName.enum_NumberIconName_HEALTH_UP, 0);
		}
		else if(dhp < 0 && carlogic.CarData.entity != null)
		{
			EffectData effectdata = SingletonTable<EffectDataManager>.Instance.GetItem((int)defineEffectID.enum_effectid_HIT_SPARK);

			carlogic.PlayEffect( effectdata.ResourceName, 2.0f, false);	

			if(crit == 0)
			{
				FlutterCharacter.Instance.AddText(carlogic.CarData.entity.transform, 0, "" + dhp,
				                                  (int)defineNumberIconName.enum_NumberIconName_HEALTH_DOWN, 0);
			}
			else
			{
				FlutterCharacter.Instance.AddText(carlogic.CarData.entity.transform, 0, "暴击" + dhp,
				                                  (int)defineNumberIconName.enum_NumberIconName_HEALTH_DOWN, 0);
			}		
		}

		// The values are stored only after the popups, because the popups need the old values.
		carlogic.SetHP(hp);
		carlogic.SetMP(mp);

		if(HaemalStrandManager.Instance().GetHaemalStrand(playerid)!=null)
		{
			// Each bar is refreshed only when its value changed, using current divided by max as a
			// float ratio.
			if(damp != 0)
			{
				HaemalStrandManager.Instance().GetHaemalStrand(playerid).SetSliderMP((float)carlogic.GetCurrMP()/(float)carlogic.GetMaxMP());
			}

			if(dhp != 0)
			{
				HaemalStrandManager.Instance().GetHaemalStrand(playerid).SetSliderHP((float)carlogic.GetCurrHP()/(float)carlogic.GetMaxHP());
			}
		}
	}

	public void SetSelfBlast( int playerid, int valueHp)
	{
		CarEventLogic carlogic = GetCar(playerid);
		if(carlogic == null)
			return;

		if(CoreGame.Instance.ClientPlayerInstance.playerID == playerid)
		{
			// Example: valueHp 250 with max HP 1000 gives 25, which is below 30, so advise is 1. A
			// valueHp of 300 gives exactly 30, so advise is 0.
			float valuepect = ( (float)valueHp/ (float)carlogic.GetMaxHP() * 100);
			int advise = 0;
			if(valuepect >= 30)
			{
				advise = 0;
			}
			else
			{
				advise = 1;
			}
			UISingleton<BattleCtrl>.Instance.SetSelfBlastSkill(advise);
		}
	}

	public void UseSkill( int playerid, int skillid, int slotid)
	{
		CarEventLogic carlogic = GetCar(playerid);
		if(carlogic == null)
			return;

		carlogic.OnReceiveReleaseSkill(skillid, slotid);
	}

	public void BeAttack( int playerid, int skillid)
	{
		CarEventLogic carlogic = GetCar(playerid);
		if(carlogic == null)
			return;

		carlogic.OnReceiveBeattack(skillid);
	}

	public virtual void DealUI()
	{
		UISingleton<GameOverCtrl>.Instance.Init();
	}

	public virtual Transform GetSkillAimDir()
	{
		// Returns null when there is no owner, aim or arrow.
		if(CarOwner == null)
			return null;
		if(CarOwner._skillAim == null || CarOwner._skillAim._objArrow == null)
			return null;
		return CarOwner._skillAim._objArrow.transform;
	}

	protected void PreloadUI()
	{
		UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIResurgenceView);
	}

	protected void PreloadEffect()
	{
	}

	public BattleSceneTraps BattleTrap
	{
		get{return _battletraps;}
	}

	public Camera MainCamera
	{
		get{return CarCamera;}
	}

	public void ChangeOwnerAI(int id, int ownerid)
	{
		CarEventLogic carlogic = GetCar(id);
		// Reassigns the car's owner, switches it to AI mode 1, and resets its AI so the change
		// takes effect.
		carlogic.CarData.ownerid = ownerid;
		carlogic.CarData.ai = 1;
		carlogic.resetAI();
	}

	public virtual void ShowResultUI(s2c_battleresult msg)
	{
		UISingleton<GameOverCtrl>.Instance.SetGameoverData(msg);
		// The settlement flag is set through CoreGame's current GameLogicInstance, not through
		// this object directly.
		CoreGame.Instance.GameLogicInstance.GameSettlement(true);
	}

	public virtual void AddCar(battledata[] car, int bossID)
	{
		
	}

	public void DeleteCar(int playerid)
	{
		// Only the first matching car is removed, and its OnDestroy is not called.
		for(int i = 0; i < _battlecars.Count; i++)
		{
			if(playerid == _battlecars[i].CarData.playerid)
			{
				_battlecars.RemoveAt(i);
				break;
			}
				
		}
	}
}
