/*
 * Controls the checkpoint info window. It listens for the window's two button events, keeps the
 * selected level, and pushes level and lineup data into the view once the view exists. SetLevel
 * has to run before the view is created, because GetUIWindowViewBase fills the new view from the
 * stored levelData. The view also reads and sets bStart to choose its guidance dialog.
 */
using ZalviTix;
using UnityEngine;

public class CheckpointInfoCtrl : UISingleton<CheckpointInfoCtrl>, ISystemCtrl
{
    public UICheckpointInfoView m_UICheckpointInfoView;
    /// <summary>
    /// Set to true by the view once it finishes typing its first guidance dialog. While it is
    /// false, InitStar picks the first dialog; after that it picks the second.
    /// </summary>
    public bool bStart;
    
    /// <summary>
    /// The listeners stay registered until Dispose removes these same two handlers.
    /// </summary>
    public CheckpointInfoCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UICheckpointInfoView_Btn_Changelineup", ChangelineupClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UICheckpointInfoView_Btn_StartCheckpoint", StartCheckpointClick);
    }
    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UICheckpointInfoView_Btn_Changelineup", ChangelineupClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UICheckpointInfoView_Btn_StartCheckpoint", StartCheckpointClick);

        
    }

    void StartCheckpointClick(object[] p)
    {
        // Does nothing until SetLevel has stored a level.
        if (levelData == null)
        {
            return;
        }
        // Entering a level needs at least one non-zero lineup slot. When all three slots are
        // empty, message 1025 is shown instead and no request is sent.
        if (CoreGame.Instance.ClientPlayerInstance.GetcCopylevelCars().car1 == 0
            && CoreGame.Instance.ClientPlayerInstance.GetcCopylevelCars().car2 == 0
            && CoreGame.Instance.ClientPlayerInstance.GetcCopylevelCars().car3 == 0)
        {
            UISingleton<MessageCtrl>.Instance.Show(1025, UIMessageType.OKBtn);
            return;
        }
        NetRequest.Send_Enter_CpyLevel(levelData._levelID);

        ReYunAnalytics.Game_Quest("关卡：" + levelData._levelID, ReYunGame.QuestStatus.reyun_start, "副本");
    }
    void ChangelineupClick(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UILineupAdjustmentView);

    }
    UICpyLevelCtrl.LevelData levelData;
    public void SetLevel(UICpyLevelCtrl.LevelData _levelData)
    {
        levelData = _levelData;
        // If the view already exists, it is refreshed in place. Otherwise only the window is
        // opened, and the stored level is applied when a view reaches GetUIWindowViewBase.
        if (m_UICheckpointInfoView != null)
        {
            m_UICheckpointInfoView.InitStar(levelData);
        }
        else
        {
             UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICheckpointInfoView);
        }
    }

    public void SetcCopylevelCars()
    {
        if (m_UICheckpointInfoView == null)
        {
            return;
        }
        
        m_UICheckpointInfoView.InitDataBattleCar(CoreGame.Instance.ClientPlayerInstance.GetcCopylevelCars());
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    /// <summary>
    /// UIViewUtil calls this with the created window object. It caches the view, then fills the
    /// stars from the stored level and the slots from the current lineup.
    /// </summary>
    void GetUIWindowViewBase(GameObject obj)
    {
        m_UICheckpointInfoView = obj.GetComponent<UICheckpointInfoView>();
        m_UICheckpointInfoView.InitStar(levelData);
        m_UICheckpointInfoView.InitDataBattleCar(CoreGame.Instance.ClientPlayerInstance.GetcCopylevelCars());
    }

   
}
