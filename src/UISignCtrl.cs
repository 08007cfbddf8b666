using UnityEngine;
using ZalviTix;

/// <summary>
/// Seven-day sign-in (UISign, UISignView). The days signed come with the activity info
/// (MainMenuCtrl._info); the sign button sends c2s_Sign.
/// </summary>
public class UISignCtrl : UISingleton<UISignCtrl>, ISystemCtrl
{
    public UISignView m_UISignView;

    public UISignCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISignView_Btn_sign", OnSign);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UISignView = obj.GetComponent<UISignView>();
        m_UISignView.SetData();
    }

    private void OnSign(object[] p)
    {
        NetRequest.Send_Sign();
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISignView_Btn_sign", OnSign);
        base.Dispose();
    }
}
