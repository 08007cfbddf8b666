/*
 * Controls the exit prompt box. SetData stores a prompt type, OpenView opens the window, and the
 * view callback stores the view and initialises it with that type, so SetData must be called
 * before the window loads. The constructor hooks four button events: two close the second-level
 * UI, one exits the game through the SDK manager, and one leaves the current battle. Dispose
 * removes the same four listeners.
 */
using UnityEngine;
/// <summary>
/// 退出界面控制
/// </summary>
public class ExitPromptboxCtrl : UISingleton<ExitPromptboxCtrl>, ISystemCtrl
{
	/// <summary>
	///提示框界面
	/// </summary>
	public UIExitPromptboxView m_UIExitPromptboxView;

	/// <summary>
	/// Prompt type passed to the view's InitType; it keeps its last value between opens.
	/// </summary>
	int m_PromptboxType;

	/// <summary>
	/// 构造函数
	/// </summary>
	public ExitPromptboxCtrl()
	{
		//退出游戏
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIPromptboxView_Btn_ExitGame.ToString(), ExitGame);
		//不退出游戏
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIPromptboxView_Btn_NoExitGame.ToString(), NoExitGame);
		//退出这一把
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIPromptboxView_Btn_ExitBureau.ToString(), ExitBureau);
		//不退出这一把
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIPromptboxView_Btn_NoExitBureau.ToString(), NoExitBureau);
	}

	public override void Dispose()
	{
		base.Dispose();

		//退出游戏
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIPromptboxView_Btn_ExitGame.ToString(), ExitGame);
		//不退出游戏
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIPromptboxView_Btn_NoExitGame.ToString(), NoExitGame);
		//退出这一把
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIPromptboxView_Btn_ExitBureau.ToString(), ExitBureau);
		//不退出这一把
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIPromptboxView_Btn_NoExitBureau.ToString(), NoExitBureau);
	}

	/// <summary>
	/// 打开界面
	/// </summary>
	public void OpenView(UIASSETS_ID type)
	{
		UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);		
	}

	public void SetData(int _PromptboxType)
	{
		m_PromptboxType = _PromptboxType;
	}

	/// <summary>
	/// 界面回调
	/// </summary>
	public void GetUIWindowViewBase(GameObject obj)
	{
		m_UIExitPromptboxView = obj.GetComponent<UIExitPromptboxView>();

		m_UIExitPromptboxView.InitType(m_PromptboxType);
	}

	/// <summary>
	/// 不退出这一把
	/// </summary>
	void NoExitBureau(object[] p)
	{
		// Calls the view directly, so it depends on GetUIWindowViewBase having assigned it.
		m_UIExitPromptboxView.CloseSecondLevelUI();
	}

	/// <summary>
	/// 退出这一把
	/// </summary>
	void ExitBureau(object[] p)
	{
		//复活界面关闭
		UISingleton<ResurgenceCtrl>.Instance.Close();
		// In career mode the saved guidance step for the level battle is set to false before
		// leaving.
		if (CoreGame.Instance.curMode() == battletype.BATTLETYPE_CareerMode)
		{
			UISystemGuidanceMgr.Instance.SetLevelBattleSaveStep(false);
		}
		// With no game-over evaluation view, the server is asked to end the battle; otherwise the
		// local player is only removed from the battle locally.
		if (UISingleton<GameoverEvaluateCtrl>.Instance.m_UIGameoverEvaluateView == null)
		{ //发送退出这一把请求 
			ZalviTix.NetRequest.Send_ExitBattle_Msg();
			
		}
        else
        {  // 只有对自己没影响 逻辑退出 
            CoreGame.Instance.ExitBattle(CoreGame.Instance.ClientPlayerInstance.playerID);
        }

	}

	/// <summary>
	/// 不退出游戏
	/// </summary>
	void NoExitGame(object[] p)
	{
		m_UIExitPromptboxView.CloseSecondLevelUI();
	}

	/// <summary>
	/// 退出游戏 
	/// </summary>
	void ExitGame(object[] p)
	{
		SDKCallbakcManamger.instance.SDKExitGame();
	}
}
