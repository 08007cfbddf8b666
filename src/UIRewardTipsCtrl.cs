/*
 * Opens the requested window through UIViewUtil and keeps the UIRewardsTipsView component that the
 * load callback hands back; Dispose does nothing.
 */
using UnityEngine;

public class UIRewardTipsCtrl : UISingleton<UIRewardTipsCtrl>, ISystemCtrl
{
    UIRewardsTipsView m_UIRewardsTipsView;

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    void GetUIWindowViewBase(GameObject obj)
    {
        m_UIRewardsTipsView = obj.GetComponent<UIRewardsTipsView>();
    }

    public override void Dispose()
    {
    }
}
