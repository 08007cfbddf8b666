using UnityEngine;

/// <summary>
/// Force-update download window (UIForceUpdate, UIForceUpdateView), opened by ForceUpdateLogic
/// while the new package downloads. ForceUpdateLogic checks the field (the name is the one it
/// reads) so that no second check starts while the window is up.
/// </summary>
public class UIForceUpdateCtrl : UISingleton<UIForceUpdateCtrl>, ISystemCtrl
{
    public UIForceUpdateView m_UIUserLevelUpView;

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UIUserLevelUpView = obj.GetComponent<UIForceUpdateView>();
    }
}
