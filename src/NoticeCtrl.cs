/// <summary>
/// Pages through NoticeDataCtrl._NoticeInfos one notice at a time. InitData advances index and
/// fills the open view or asks UIViewMgr to open it; GetUIWindowViewBase, the OpenView callback,
/// binds the view and fills it with the stored notice. Each close records the current notice when
/// BPrompt is set, then shows the next one or, past the last, closes and resets.
/// </summary>
public class NoticeCtrl : UISingleton<NoticeCtrl>, ISystemCtrl
{

    public NoticeCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UINoticeView_Btn_Close", CloseViewClick);
    }
    public UINoticeView m_UINoticeView;
    public int index = 0;
    public bool BPrompt = false;
    NoticeInfo noticeInfo;
    void CloseViewClick(object[] p)
    {

        if (BPrompt)
        {
            UISingleton<NoticeDataCtrl>.Instance.SetNiticeID("notice" + noticeInfo.id);
        }
        // index is the position of the next notice: with 3 notices and a first call on element 0,
        // two closes show elements 1 and 2, and the third close finds 3 <= 3.
        if (UISingleton<NoticeDataCtrl>.Instance._NoticeInfos.Count <= index)
        {
            m_UINoticeView.CloseSecondLevelUI();
            UISingleton<MainMenuCtrl>.Instance.OpenSigninToday();
            UISingleton<NoticeDataCtrl>.Instance.BLogin = false;
            UISingleton<NoticeDataCtrl>.Instance._NoticeInfos.Clear();
            index = 0;
        }
        else
        {
            InitData(UISingleton<NoticeDataCtrl>.Instance._NoticeInfos[index]);
        }
    }


    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, (_go) => { GetUIWindowViewBase(_go); });
    }
    void GetUIWindowViewBase(UnityEngine.GameObject obj)
    {
        m_UINoticeView = obj.GetComponent<UINoticeView>();
        if (noticeInfo != null)
            m_UINoticeView.InitData(noticeInfo);
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UINoticeView_Btn_Close", CloseViewClick);
    }
    public void InitData(NoticeInfo _noticeInfo)
    {
        if (_noticeInfo == null)
        {
            return;
        }
        index++;
        noticeInfo = _noticeInfo;
        if (m_UINoticeView == null)
        {
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UINoticeView);
        }
        else
        {
            m_UINoticeView.InitData(noticeInfo);
        }

    }
}
