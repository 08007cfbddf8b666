/*
 * Career mode adds cars during a battle, one at a time. AddCar queues entries in
 * _addcarsWorkingLst, and each Tick first runs DealAddCarOpertions. That method builds a car for
 * the head entry, starts its single-car asset load and sets _bLoading. No further car starts until
 * CallBack, registered in Init, clears the flag. Dead cars are deleted rather than hidden.
 */
using System.Collections.Generic;
using ZalviTix;

public class GameLogicCareerMode : GameLogic {

	private bool _bLoading = false;
	private List<battledata> _addcarsWorkingLst = new List<battledata>();
	public GameLogicCareerMode( ClientPlayer player):base(player)
	{

	}

	public override void Init ()
	{
		base.Init ();
		
		LoadAssets();
		
		// The single-car callback is registered after the shared load begins, and it stays in
		// place for the whole battle.
		BattleLoadResMgr.Instanece().LoadSingleCarCallBack = CallBack;
	}

	public override void StartGame()
	{
		base.StartGame();
		
		DealUI();
	}

	public override void Tick()
	{
		DealAddCarOpertions();

		base.Tick ();
	}


	public override void LoadFinsh ()
	{
		base.LoadFinsh ();
		
		NetRequest.Send_ReadyBattle_Msg();
		
		bLoadAssetsReady = true;
	}

	public override void CarDie( int playerid )
	{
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

		carlogic.SetCarDeath(true);
		carlogic.OnDeath_Delete();
	}



	public override void EndGame ()
	{
		// OnReleaseSelfAll runs here and again inside base.EndGame through OnReleaseAll. Clearing
		// the queue twice has no further effect.
		OnReleaseSelfAll();
		
		base.EndGame ();
		SceneMgr.Instance.LoadToMainScene(null);
	}

	public override void OnReleaseSelfAll ()
	{
		base.OnReleaseSelfAll ();
		_addcarsWorkingLst.Clear();
	}


	public override void DealUI ()
	{
		base.DealUI ();
		UISingleton<BattleCtrl>.Instance.battletype_careermode();

	}

	public override void ShowResultUI (s2c_battleresult msg)
	{
		base.ShowResultUI (msg);
	}

	public override void AddCar (battledata[] car, int bossID)
	{

		// Only the last bossID received is kept, while cars from every call accumulate in the
		// queue.
		_add_bossID = bossID;

		for(int i = 0; i < car.Length; i++)
		{
			_addcarsWorkingLst.Add(car[i]);
		}
	}

	private void DealAddCarOpertions()
	{
		if(_addcarsWorkingLst == null || _addcarsWorkingLst.Count == 0)
			return;

		if(_bLoading)
			return;

		CarEventLogic temp = new CarEventLogic();
		temp.CarData = new BattleCarData();
		temp.CarData.SetBattleCarLst(_addcarsWorkingLst[0]);
		
		// The car joins the shared list before its assets load, so GetCar can find it when
		// CallBack fires.
		this._battlecars.Add(temp);

		BattleLoadResMgr.Instanece().LoadCarAsset_Single(temp, false);

		_addcarsWorkingLst.RemoveAt(0);

		_bLoading = true;
	}

	private void CallBack(int playerID)
	{
		// When the local player's own car finishes loading, the resurgence effect plays and the
		// skill icons are restored.
		if(playerID == CoreGame.Instance.ClientPlayerInstance.playerID)
		{
			CarEventLogic logic = GetCar(playerID);
			if(logic != null)
			{
				logic.PlayResurgenceEffect();
			}

			UISingleton<BattleCtrl>.Instance.OnShowSkillIcon();
			UISingleton<BattleCtrl>.Instance.SetSelfBlastSkill(0);
		}

		_bLoading = false;

		ClientLog.Instance.LogError("add car load finish");


	}
}
