using UnityEngine;
using ZalviTix;

/// <summary>
/// Battle result table (UIGameOverpanel, view UIGameOverView). The result (10020) starts the
/// end-of-battle screens: the team rank page in team rooms, then the reward cards
/// (BattleRewardCtrl), whose exit opens this table; its exit button leaves the battle.
/// </summary>
public class GameOverCtrl : UISingleton<GameOverCtrl>, ISystemCtrl
{
    private UIGameOverView m_UIGameOverView;

    private s2c_battleresult m_battleresult;

    public GameOverCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIGameOverpanel_Btn_exit", GameOverExit);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UIGameOverView = obj.GetComponent<UIGameOverView>();
        if (m_battleresult != null)
        {
            m_UIGameOverView.InitView(m_battleresult);
        }
    }

    /// <summary>
    /// A new battle forgets the last result.
    /// </summary>
    public void Init()
    {
        m_battleresult = null;
    }

    /// <summary>
    /// Career battles end with their own evaluation window (10082), so their result is only kept.
    /// Room types 1 and 2 are team rooms and show the team's rank first.
    /// </summary>
    public void SetGameoverData(s2c_battleresult msg)
    {
        if (msg == null) return;
        m_battleresult = msg;
        if (CoreGame.Instance.bCareermode())
        {
            return;
        }

        // Setup and revive panels are closed so they do not stay above the result screens.
        if (UISingleton<SetupCtrl>.Instance.m_UISetupView != null)
        {
            UISingleton<SetupCtrl>.Instance.m_UISetupView.CloseSecondLevelUI();
        }
        if (UISingleton<ResurgenceCtrl>.Instance.m_UIResurgenceView != null)
        {
            UISingleton<ResurgenceCtrl>.Instance.m_UIResurgenceView.CloseSecondLevelUI();
        }
        UISingleton<BattleCtrl>.Instance.SetOperationRoot(false, true);
        BattleSoundManager.Stop_Battle_Music();

        if (msg.roomtype == (int)battletype.BATTLETYPE_TEAM || msg.roomtype == (int)battletype.BATTLETYPE_ENTERTAINMENT)
        {
            UISingleton<BattleRewardCtrl>.Instance.OpenBattleTeamRank(msg.teamRank, CoreGame.Instance.curMode());
        }
        else
        {
            UISingleton<BattleRewardCtrl>.Instance.OpenBattleRewardView(CoreGame.Instance.curMode());
        }
    }

    public void OpenGameoverView()
    {
        if (m_UIGameOverView == null)
        {
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIGameOverpanel);
        }
        else if (m_battleresult != null)
        {
            m_UIGameOverView.InitView(m_battleresult);
        }
    }

    public void CloseGameoverUI()
    {
        if (m_UIGameOverView != null)
        {
            m_UIGameOverView.CloseSecondLevelUI();
        }
    }

    /// <summary>
    /// Asks the server to leave; its reply (10017) ends the battle and goes back to the main scene.
    /// </summary>
    private void GameOverExit(object[] p)
    {
        NetRequest.Send_ExitBattle_Msg();
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIGameOverpanel_Btn_exit", GameOverExit);
        base.Dispose();
    }
}
