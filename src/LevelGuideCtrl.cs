/*
 * Drives the map guide window from UI dispatcher events. The constructor subscribes five button
 * events, and OpenView asks UIViewUtil for the window. Its load callback keeps the
 * UILevelGuideView and sets it up for a team or a single battle. Each button handler only forwards
 * to that view. The view reference lives from the load callback until BeforeOnDestroy clears it,
 * and bCheck changes only through SetCheck.
 */
using UnityEngine;

/// <summary>
/// Map guide pages (UILevelGuideView): three pages turned with the arrows, the team pictures in a
/// team battle and the single ones otherwise, and a "checked" box whose state is kept here.
/// </summary>
public class LevelGuideCtrl : UISingleton<LevelGuideCtrl>, ISystemCtrl
{
    private UILevelGuideView m_UILevelGuideView;

    /// <summary>
    /// Whether the view's check box is ticked.
    /// </summary>
    public bool bCheck;

    /// <summary>
    /// Each event name and handler here is paired with a RemoveEventListener in Dispose, so
    /// renaming one means changing both lines.
    /// </summary>
    public LevelGuideCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UILevelGuideView_turningLeftbtn", OnTurningLeft);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UILevelGuideView_turningRightbtn", OnTurningRight);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UILevelGuideView_confirmbtn", OnConfirm);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UILevelGuideView_checkbtn", OnCheckBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UILevelGuideView_closebtn", OnClose);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UILevelGuideView = obj.GetComponent<UILevelGuideView>();
        // The team pictures are chosen only when the current mode is BATTLETYPE_TEAM; every other
        // mode gets the single ones.
        m_UILevelGuideView.SetUI(CoreGame.Instance.curMode() == battletype.BATTLETYPE_TEAM);
    }

    public void SetCheck(bool b)
    {
        bCheck = b;
    }

    /// <summary>
    /// Called by the view as it is destroyed.
    /// </summary>
    public void BeforeOnDestroy()
    {
        m_UILevelGuideView = null;
    }

    private void OnTurningLeft(object[] p)
    {
        m_UILevelGuideView.OnClickLeft();
    }

    private void OnTurningRight(object[] p)
    {
        m_UILevelGuideView.OnClickRight();
    }

    /// <summary>
    /// The ticking itself is left to the view; bCheck follows only when SetCheck is called.
    /// </summary>
    private void OnCheckBtn(object[] p)
    {
        m_UILevelGuideView.OnCheck();
    }

    /// <summary>
    /// Confirm and close both just close the window; neither reads nor sends bCheck.
    /// </summary>
    private void OnConfirm(object[] p)
    {
        m_UILevelGuideView.CloseSecondLevelUI();
    }

    private void OnClose(object[] p)
    {
        m_UILevelGuideView.CloseSecondLevelUI();
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UILevelGuideView_turningLeftbtn", OnTurningLeft);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UILevelGuideView_turningRightbtn", OnTurningRight);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UILevelGuideView_confirmbtn", OnConfirm);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UILevelGuideView_checkbtn", OnCheckBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UILevelGuideView_closebtn", OnClose);
        base.Dispose();
    }
}
