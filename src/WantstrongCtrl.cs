/*
 * Controller for the category list window. It keeps the current category in _wantstrongtype, which
 * starts as levelupbtn. The constructor subscribes six handlers to the events UIWantstrong
 * dispatches for its toggles. Each handler records its category and fetches the matching list from
 * WantstrongManager, keyed by the enum's integer value, then passes it to InitData. OpenView opens
 * the window; its callback caches the view and loads the current category. Dispose unsubscribes
 * all six handlers.
 */
using UnityEngine;

public class WantstrongCtrl : UISingleton<WantstrongCtrl> , ISystemCtrl
{


    /// <summary>
    /// 一级界面
    /// </summary>
    public UIWantstrong m_UIWantstrong;


    /// <summary>
    /// Persists between openings, so reopening shows the last category; UIWantstrong.BeforeOnBack
    /// sets it back to levelupbtn.
    /// </summary>
    public Wantstrongtype _wantstrongtype = Wantstrongtype.levelupbtn;


    public WantstrongCtrl()
    {


        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIWantstrong_levelupbtn", levelupClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIWantstrong_fittbtn", fittClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIWantstrong_combtn", comClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIWantstrong_goldbtn", goldClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIWantstrong_wantstrongbtn", wantstrongClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIWantstrong_carbtn", carClick);
    }


    /// <summary>
    /// Each handler uses m_UIWantstrong, which is set only in GetUIWindowViewBase, so the window
    /// must have opened at least once before these events arrive.
    /// </summary>
    private void carClick(object[] p)
    {
        _wantstrongtype = Wantstrongtype.carbtn;
        // The enum value cast to int is the key passed to GetListItem, so enum values and table
        // keys must stay aligned.
        m_UIWantstrong.InitData(SingletonTable<WantstrongManager>.Instance.GetListItem((int)_wantstrongtype), _wantstrongtype);
    }
    private void wantstrongClick(object[] p)
    {
        _wantstrongtype = Wantstrongtype.wantstrongbtn;
        m_UIWantstrong.InitData(SingletonTable<WantstrongManager>.Instance.GetListItem((int)_wantstrongtype), _wantstrongtype);
    }
    private void goldClick(object[] p)
    {
        _wantstrongtype = Wantstrongtype.goldbtn;
        m_UIWantstrong.InitData(SingletonTable<WantstrongManager>.Instance.GetListItem((int)_wantstrongtype), _wantstrongtype);
    }
    private void comClick(object[] p)
    {
        _wantstrongtype = Wantstrongtype.combtn;
        m_UIWantstrong.InitData(SingletonTable<WantstrongManager>.Instance.GetListItem((int)_wantstrongtype), _wantstrongtype);
    }
    private void fittClick(object[] p)
    {
        _wantstrongtype = Wantstrongtype.fittbtn;
        m_UIWantstrong.InitData(SingletonTable<WantstrongManager>.Instance.GetListItem((int)_wantstrongtype), _wantstrongtype);
    }
    private void levelupClick(object[] p)
    {
        _wantstrongtype = Wantstrongtype.levelupbtn;
        m_UIWantstrong.InitData(SingletonTable<WantstrongManager>.Instance.GetListItem((int)_wantstrongtype), _wantstrongtype);
    }



    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    /// <summary>
    /// Window-open callback. It loads whatever category _wantstrongtype holds at that moment, which
    /// is levelupbtn unless an earlier click or opening changed it.
    /// </summary>
    public void GetUIWindowViewBase(GameObject obj)
    {
        m_UIWantstrong = obj.GetComponent<UIWantstrong>();

  
        m_UIWantstrong.InitData(SingletonTable<WantstrongManager>.Instance.GetListItem((int)_wantstrongtype), _wantstrongtype);

    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIWantstrong_levelupbtn", levelupClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIWantstrong_fittbtn", fittClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIWantstrong_combtn", comClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIWantstrong_goldbtn", goldClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIWantstrong_wantstrongbtn", wantstrongClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIWantstrong_carbtn", carClick);
    }
}
