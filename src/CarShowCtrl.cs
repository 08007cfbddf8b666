/*
 * Opens the car show window for one car. OnShowCar stores the id and asks UIViewMgr to open the
 * window. Once the view object arrives, GetUIWindowViewBase passes the stored id to it.
 */
using UnityEngine;

public class CarShowCtrl : UISingleton<CarShowCtrl>, ISystemCtrl
{
    private UICarShowView m_UICarShowView;

    /// <summary>
    /// Read when the view loads, so it must be set before OpenView is reached.
    /// </summary>
    public int m_CarId = 0;

    public CarShowCtrl()
    { }

    public void OnShowCar(int _carId)
    {
        m_CarId = _carId;
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarShowView);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UICarShowView = obj.GetComponent<UICarShowView>();
        m_UICarShowView.InitData(m_CarId);
    }

    public override void Dispose()
    {
    }
}
