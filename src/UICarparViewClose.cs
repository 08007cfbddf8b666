/*
 * Closes the car park view's second-level UI via CarParkCtrl, skipping it when no view is set.
 */
using UnityEngine;

public class UICarparViewClose : MonoBehaviour
{
    public void CloseCarparkUI()
    {
        if (UISingleton<CarParkCtrl>.Instance.m_UICarparkView != null)
        {
            UISingleton<CarParkCtrl>.Instance.m_UICarparkView.CloseSecondLevelUI();
        }
    }
}
