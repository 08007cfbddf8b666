/*
 * Shows a server-pushed tip during battle and hides it three seconds later. ReceiveTipsGuide
 * creates the tip view on first use, looks up the tip text and sets a deadline, which UpdateTip
 * checks on each Update.
 */
using UnityEngine;

public partial class UITipGuidanceMgr
{
    private static UITipGuidanceMgr instance;

    public static UITipGuidanceMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UITipGuidanceMgr();
            }
            return instance;
        }
    }
}


public partial class UITipGuidanceMgr
{
    UITipGuidanceView m_UITipGuidanceView;

    private void OpenUIGuidanceView(Transform Container_Center)
    {
        // The instance is parented to the container and its local transform is reset, so it sits
        // at the container's origin at unit scale.
        GameObject _GuidanceGo = Object.Instantiate(ResourceManager.LoadResource(ResourceManager.ResourceType.ResourceType_UI, UIASSETS_ID.UITipGuidanceView.ToString())) as GameObject;
        _GuidanceGo.transform.parent = Container_Center;
        _GuidanceGo.transform.localPosition = Vector3.zero;
        _GuidanceGo.transform.localRotation = Quaternion.identity;
        _GuidanceGo.transform.localScale = Vector3.one;


        m_UITipGuidanceView = _GuidanceGo.GetComponent<UITipGuidanceView>();
    }

    public void Update()
    {
        UpdateTip();
    }

    private float _tiptime;
    private bool bTipsGuide = false;
    /// <summary>
    /// Hides the tip once the deadline passes and then disarms, so it hides once per tip.
    /// </summary>
    private void UpdateTip()
    {
        if (bTipsGuide)
        {
            if (Time.time > _tiptime)
            {
                CloseAllGuidanceView();
                bTipsGuide = false;
            }
        }
    }

    /// <summary>
    /// Ignored outside battle. The first UISceneViewBase found supplies the container for the view.
    /// </summary>
    public void ReceiveTipsGuide(ZalviTix.s2c_syn_guide_tips msg)
    {
        if (UISingleton<BattleCtrl>.Instance.m_UIBattleView == null)
        {
            return;
        }
        if (m_UITipGuidanceView == null)
        {
            UISceneViewBase _UISceneViewBase = GameObject.FindObjectOfType<UISceneViewBase>();
            OpenUIGuidanceView(_UISceneViewBase.Container_Center);
        }

        // Tip IDs are offset by 100, so tip 5 reads config 105. The deadline is reset even when no
        // config is found.
        int _tipid = msg.guidetips + 100;
        GuidanceConfig config = SingletonTable<GuidanceConfigManager>.Instance.GetItem(_tipid);
        if (config != null)
        {
            bTipsGuide = true;
            m_UITipGuidanceView.SetOperateExplain(true);
            m_UITipGuidanceView.SetlblExplainUI(config.Dialog);
        }

        _tiptime = Time.time + 3f;
    }

    private void CloseAllGuidanceView()
    {
        m_UITipGuidanceView.SetOperateExplain(false);
    }
}
