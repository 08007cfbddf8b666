/// <summary>
/// Limit battle mode. Init starts the shared asset load, LoadFinsh sends the ready message and
/// marks assets ready, StartGame adds the limit battle UI, and EndGame returns to the main scene
/// after the base release.
/// </summary>
public class GameoLogicLimitMode : GameLogic
{
	public GameoLogicLimitMode( ClientPlayer player):base(player)
	{
		
	}
	
	public override void Init()
	{
		base.Init ();
		LoadAssets();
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
	

	public override void LoadFinsh ()
	{
		base.LoadFinsh ();
		
		ZalviTix.NetRequest.Send_ReadyBattle_Msg();
		
		bLoadAssetsReady = true;
	}
	
	public override void EndGame ()
	{
		base.EndGame ();
		SceneMgr.Instance.LoadToMainScene(null);
	}

	public override void DealUI ()
	{
		base.DealUI ();
		UISingleton<BattleCtrl>.Instance.battletype_limit();
	}
}
