/*
 * Guide mode loads through GuidanceLoadResMgr instead of LoadAssets. Its callback starts the game
 * and the guidance UI directly, with no ready message sent. AppendCarData adds cars to the shared
 * list right away, but initializes them only after the guide loader reports their assets are
 * loaded. Skill aiming and the scene loaded at the end both depend on guidance state.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLogicGuideMode : GameLogic
{
	public GameLogicGuideMode( ClientPlayer player):base(player)
	{
		
	}
	
	public override void Init()
	{
		base.Init ();
		
		PreloadEffect();
		
		GuidanceLoadResMgr.Instanece.StartLoadRes(LoadGuideResourceCallBack);
	}
	
	private void LoadGuideResourceCallBack()
	{
		LoadFinsh();
	}
	
	public override void LoadFinsh ()
	{
		base.LoadFinsh ();
		OnStartGuide();
	}

	private void OnStartGuide()
	{
		StartGame();
		UIGuidanceMgr.Instance.OnStartGuide(UISceneViewBase.Insance.Container_Center);
	}


	public override void AppendCarData (battledata[] items)
	{
		if(items == null || items.Length == 0)
			return;

		base.AppendCarData (items);

		List<CarEventLogic> lst = new List<CarEventLogic>();
		for(int i = 0; i < items.Length; i++)
		{
			CarEventLogic temp = new CarEventLogic();
			temp.CarData = new BattleCarData();
			temp.CarData.SetBattleCarLst(items[i]);

			AppendCar(temp);
			lst.Add(temp);
		}

		// The lambda captures lst, so only this call's cars are initialized when their load
		// completes.
		GuidanceLoadResMgr.Instanece.GuideLoadCar(lst, ()=>
		{
			InitCarEventLogic(lst);
		});
	}

	private void InitCarEventLogic(List<CarEventLogic> lst)
	{
		for(int i = 0; i < lst.Count; i++)
		{
			lst[i].Init(false);
		}
	}
	
	public override void StartGame()
	{
		base.StartGame();
		
		DealUI();
	}
	
	public override void Tick()
	{
		base.Tick ();
	}

	public override void CarDie ( int playerid)
	{
		base.CarDie (playerid);
	}

	public override UnityEngine.Transform GetSkillAimDir ()
	{
		// From guide step 15 onward the normal arrow is used. Before that, the aim direction is
		// the owner car's own transform.
		if(UIGuidanceMgr.Instance.step >= 15)
		{
			return base.GetSkillAimDir();
		}
		if(CarOwner == null)
			return null;

		return CarOwner.CarData.entity.transform;
        
    }
	
	public override void EndGame ()
	{
		base.EndGame();
		// Stopped guidance leads to role selection. Otherwise an empty scene is loaded, with a
		// callback that does nothing.
		if(UIGuidanceMgr.StopGuidance)
		{
			SceneMgr.Instance.LoadToSelectRoleScene(null);
		}
		else
		{
			SceneMgr.Instance.LoadToEmptyScene(OnLoadToEmptyScene);
		}
    }

	private void OnLoadToEmptyScene(ParamData _paramData) 
	{
	}

	public override void DealUI()
	{
		base.DealUI ();
		UISingleton<BattleCtrl>.Instance.battletype_guidemode();
	}
}
