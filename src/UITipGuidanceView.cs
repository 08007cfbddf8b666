/*
 * Shows a tip explanation box and its text on request, and ticks UITipGuidanceMgr every frame from
 * its own Update.
 */
using UnityEngine;

public class UITipGuidanceView : MonoBehaviour
{
    [SerializeField]
    private GameObject operateExplain;
    [SerializeField]
    private UILabel lblExplain;

    void Update()
    {
        UITipGuidanceMgr.Instance.Update();
    }

    public void SetOperateExplain(bool active)
    {
        operateExplain.SetActive(active);
    }

    public void SetlblExplainUI(string desc)
    {
        lblExplain.text = desc;
    }
}
