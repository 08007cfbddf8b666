using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A car of the parts shop's carousel: its widgets are drawn depthIncrement above their own depth,
/// and its "effect" child shows only on the car in front.
/// </summary>
public class PartsShopCarItem : MonoBehaviour
{
    private UIWidget[] m_Widgets;
    private int[] m_BaseDepths;

    public void SetDepth(int depthIncrement, bool bEffect)
    {
        if (m_Widgets == null)
        {
            m_Widgets = GetComponentsInChildren<UIWidget>(true);
            m_BaseDepths = new int[m_Widgets.Length];
            for (int i = 0; i < m_Widgets.Length; i++)
                m_BaseDepths[i] = m_Widgets[i].depth;
        }
        for (int i = 0; i < m_Widgets.Length; i++)
            m_Widgets[i].depth = m_BaseDepths[i] + depthIncrement;

        Transform effect = transform.Find("effect");
        if (effect != null)
            effect.gameObject.SetActive(bEffect);
    }
}
