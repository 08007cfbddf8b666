using UnityEngine;

/// <summary>
/// The car model on the parts shop's turntable (UIPartsShopView.m_CarRoot, child 0 turns): a
/// drag turns it by hand, as UIMainCarModelMgr does in the main menu.
/// </summary>
public class PartsShopCarModeCtrl
{
    private GameObject m_CarRoot;

    public PartsShopCarModeCtrl(GameObject carRoot)
    {
        m_CarRoot = carRoot;
    }

    /// <summary>
    /// Half a degree per pixel; dragging right turns the car negatively around Y.
    /// </summary>
    public void OnDragCarModel(GameObject go, Vector2 delta)
    {
        if (m_CarRoot == null || m_CarRoot.transform.childCount == 0)
        {
            return;
        }
        Transform turntable = m_CarRoot.transform.GetChild(0);
        Vector3 v3 = new Vector3(turntable.localEulerAngles.x, turntable.localEulerAngles.y - delta.x * 0.5f, turntable.localEulerAngles.z);
        turntable.localRotation = Quaternion.Euler(v3);
    }
}
