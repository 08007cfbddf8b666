using UnityEngine;
using ZalviTix;

/// <summary>
/// Mid-autumn seven-day sign-in (UIZhongQiu, UIZhongQiuView). The days signed come with the
/// mid-autumn info (MainMenuCtrl._zhongqiu_info); the receive button sends c2s_zhongqiu.
/// </summary>
public class UIZhongQiuCtrl : UISingleton<UIZhongQiuCtrl>, ISystemCtrl
{
    public UIZhongQiuView m_UIZhongQiuView;

    public UIZhongQiuCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIZhongQiuView_Btn_receive", OnReceive);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UIZhongQiuView = obj.GetComponent<UIZhongQiuView>();
        m_UIZhongQiuView.SetData();
    }

    private void OnReceive(object[] p)
    {
        NetRequest.Send_zhongqiu();
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIZhongQiuView_Btn_receive", OnReceive);
        base.Dispose();
    }
}
