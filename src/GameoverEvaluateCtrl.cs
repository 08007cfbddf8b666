/*
 * Controls the level result screen. SetGameoverData stores the server's evaluation, closes the
 * setup and resurgence views if they are open, stops battle music and opens the result window.
 * When a window is opened through OpenView, the callback passes the stored evaluation to the view
 * and records how many star bits changed. The constructor subscribes to the view's two button
 * events, and Dispose unsubscribes them.
 */
using UnityEngine;
using ZalviTix;

public class GameoverEvaluateCtrl : UISingleton<GameoverEvaluateCtrl>, ISystemCtrl
{
    public UIGameoverEvaluateView m_UIGameoverEvaluateView;

    public s2c_cpylevel_evaluate cCpylevelEvaluate;

    public GameoverEvaluateCtrl()
    {
        // These event names must match the strings UIGameoverEvaluateView dispatches from its
        // button handler.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIGameoverEvaluateView_Btn_exit", new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(this.GameoverEvaluateExit));
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIGameoverEvaluateView_Btn_Return", new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(this.GameoverEvaluateReturn));
    }

    public override void Dispose()
    {
        base.Dispose();
        // A new delegate for the same instance and method compares equal, so this removes the
        // handler added in the constructor.
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIGameoverEvaluateView_Btn_Return", new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(this.GameoverEvaluateReturn));
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIGameoverEvaluateView_Btn_exit", new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(this.GameoverEvaluateExit));
    }

    void GameoverEvaluateReturn(object[] p)
    {
        CoreGame.Instance.ExitBattle(CoreGame.Instance.ClientPlayerInstance.playerID);
    }


    void GameoverEvaluateExit(object[] p)
    {
        m_UIGameoverEvaluateView.CloseSecondLevelUI();
        UISingleton<BattleRewardCtrl>.Instance.OpenBattleRewardView(battletype.BATTLETYPE_CareerMode);
    }
    /// <summary>
    /// 打开UI界面
    /// </summary>
    /// <param name="type">UI界面类型</param>
    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    void GetUIWindowViewBase(GameObject obj)
    {
        // cCpylevelEvaluate must already be set by SetGameoverData, since the view reads it
        // straight away.
        m_UIGameoverEvaluateView = obj.GetComponent<UIGameoverEvaluateView>();
        m_UIGameoverEvaluateView.InitData(cCpylevelEvaluate);
        UISingleton<UICpyLevelCtrl>.Instance._addStarCount =ComputeAddStarCount();
    }

    /// <summary>
    /// 设置赛车战斗结算面板数据
    /// </summary>
    /// <param name="_cCpylevelEvaluate">结算数据</param>
    public void SetGameoverData(s2c_cpylevel_evaluate _cCpylevelEvaluate)
    {
        // A null evaluation is ignored and leaves the previous one in place.
        if (_cCpylevelEvaluate == null) return;
        this.cCpylevelEvaluate = _cCpylevelEvaluate;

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
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIGameoverEvaluateView);
    }

    int ComputeAddStarCount()
    {
        int oldStar = UISingleton<UICpyLevelCtrl>.Instance.GetLevelStar(cCpylevelEvaluate.levelid);
        int newStar = cCpylevelEvaluate.star;
        // XOR keeps each star bit that differs between the stored and new masks: old 3 (011) and
        // new 7 (111) give 100, one added star.
        int noPassStar = oldStar^newStar;
        int addStar = CountBitValue1(noPassStar);
        return addStar;
    }
    int CountBitValue1(int v)
    {
        int n=0;
        while(v!=0)
        {
            // Clearing the lowest set bit each pass makes the loop run once per set bit: 6 (110)
            // becomes 4, then 0, giving 2.
            v &= v-1;
            n++;
        }
        return n;
    }

    //reget starcount
    void ComputeSliderIncrement()
    {
        CopylevelInfo curcopylevelInfo = SingletonTable<CopylevelInfoMabager>.Instance.GetItem(CoreGame.Instance.ClientPlayerInstance.curlevelID);
        int chapter = curcopylevelInfo.chapter;
        int cursorcount = UISingleton<UICpyLevelCtrl>.Instance.GetChapterItem(chapter)._starcount;
        UISingleton<UICpyLevelCtrl>.Instance._LastStarSliderValue = (float)cursorcount/24;
    }
}
