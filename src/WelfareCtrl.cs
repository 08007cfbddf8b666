/*
 * Opens the welfare window through UIViewUtil and keeps its UIWelfareView component once the
 * window object is delivered.
 */
using UnityEngine;
using ZalviTix;

public class WelfareCtrl : UISingleton<WelfareCtrl>,ISystemCtrl{

    private UIWelfareView m_UIWelfareView;

    public WelfareCtrl() {

    }

    public void OpenView(UIASSETS_ID type) {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    /// <summary>
    /// Remembers only the component and pushes no data into it.
    /// </summary>
    private void GetUIWindowViewBase(GameObject obj) {
        m_UIWelfareView = obj.GetComponent<UIWelfareView>();
    }


    public override void Dispose() {
        base.Dispose();

    }
}
