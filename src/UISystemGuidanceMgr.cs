/*
 * Runs a step-by-step UI tutorial. Windows register their view scripts. Each step's target
 * GameObject is found by reading, through reflection, a public field named in the step's table
 * row, and a click monitor attached to that object reports taps. A trigger, click or destroyed
 * target selects a (step, childstep) row, and UpdateGuidanceStep arms it. Per-frame Update shows
 * the armed row once its target is registered and active, then precomputes the next row's ID.
 * Showing lifts the target above the overlay through panel depths and keeps a pointer on it; the
 * next arm, reset or view creation puts the button back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

public partial class UISystemGuidanceMgr
{
    private static UISystemGuidanceMgr instance;

    /// <summary>
    /// Created on first access, with no locking.
    /// </summary>
    public static UISystemGuidanceMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UISystemGuidanceMgr();
            }
            return instance;
        }
    }
}


public partial class UISystemGuidanceMgr
{
    /// <summary>
    /// Pairs a step's target object with a child index; every call shown here builds it with
    /// childstep 0.
    /// </summary>
    public struct GuidanceStep
    {
        public short childstep;
        public GameObject obj;

        public GuidanceStep(GameObject _obj, short _childstep = 0)
        {
            childstep = _childstep;
            obj = _obj;
        }
    }

    /// <summary>
    /// GuideID is the table ID of the row being shown, matched against stepDic keys on a click.
    /// NextGuideID is the row to advance to: -1 ends the chain, and 0 after a reset means nothing
    /// has been computed yet.
    /// </summary>
    private int GuideID;
    private int NextGuideID;
    private int CurrTriggerLevel;
    private Transform m_LastGuideBtn;
    private int m_lastUIAssetsId;
    private Transform m_LastGuideParentBtn;
    private UISystemGuidanceView m_SystemGuidanceView;
    private SystemGuidance m_Config;
    /// <summary>
    /// True from arming a row until it is shown; OnDetectionSystemUI polls while it is set and
    /// SetNextStep clears it, so each armed row is shown once.
    /// </summary>
    public bool m_bNextguidance;
    private float m_Showguidancetime;
    private GameObject m_Nextstepobj;
    private SystemGuidance m_Nextconfig;
    /// <summary>
    /// step and childstep select the current table row; laststep holds the step before the last
    /// OnExecuteNext, which OpenUIGuidanceView compares with step.
    /// </summary>
    private int laststep;
    private int step;
    private int childstep;
    /// <summary>
    /// Deadline that keeps UpdateGuidanceStep from arming more than once per half second.
    /// </summary>
    private float _steptime;
    private bool bSyncPoint;
    /// <summary>
    /// A trigger row whose target is not yet resolvable; UpdateTriggerGuide retries it each frame
    /// while btriggerguide is set.
    /// </summary>
    private SystemGuidance triggerconfig;
    private bool btriggerguide;
    /// <summary>
    /// Invoked every Update until it sets itself to null; used to delay pointer placement by 0.1
    /// seconds.
    /// </summary>
    private Action OnWaitCallBack;
    private float _waittime;
    /// <summary>
    /// Set when the player advances the step, so OnDestroyCallBack does not advance it a second
    /// time when the old target is destroyed.
    /// </summary>
    private bool bClicknextstep;
    /// <summary>
    /// Registered window scripts, searched by reflection for step targets.
    /// </summary>
    private Dictionary<UIASSETS_ID, MonoBehaviour> m_WindowViewDic = new Dictionary<UIASSETS_ID, MonoBehaviour>();
    /// <summary>
    /// Step targets keyed by table ID.
    /// </summary>
    private Dictionary<int, GuidanceStep> stepDic = new Dictionary<int, GuidanceStep>();
    private bool bFirstEnterGame = true;
    private int m_Lastconstraint = -1;
    private Vector3 explainPosition = Vector3.zero;
    private Vector3 nonposition = new Vector3(2000f, 0f, 0f);

    /// <summary>
    /// The first registration for a type stays unless the stored script has since become null, and
    /// Unity's equality treats a destroyed object as null; a reopened window can then take its
    /// place.
    /// </summary>
    public void OnRegisterWindowView(UIASSETS_ID type, MonoBehaviour WindowView)
    {
        if (!m_WindowViewDic.ContainsKey(type))
        {
            m_WindowViewDic.Add(type, WindowView);
        }
        else if (m_WindowViewDic[type] == null)
        {
            m_WindowViewDic[type] = WindowView;
        }
    }

    private void RegisterGuidance(short Id, GameObject obj, int childindex = -1)
    {
        RegisterGuidance(Id, new GuidanceStep(obj, 0), childindex);
    }

    private void RegisterGuidance(short Id, GuidanceStep _GuidanceStep, int index = -1)
    {
        // The monitor is attached only once per object, so its callbacks and child index are set
        // only on the first registration.
        if (_GuidanceStep.obj.GetComponent<UIGuidanceMonitorClick>() == null)
        {
            UIGuidanceMonitorClick _MonitorClick = _GuidanceStep.obj.AddComponent<UIGuidanceMonitorClick>();
            _MonitorClick.OnClickCallBack = OnReceiveClickEvent;
            _MonitorClick.OnDestroyCallBack = OnDestroyCallBack;
            if (index != -1)
            {
                _MonitorClick.SetChildClick(index);
            }
        }

        // Registering the same ID again replaces the earlier target.
        if (stepDic.ContainsKey(Id))
        {
            stepDic[Id] = _GuidanceStep;
        }
        else
        {
            stepDic.Add(Id, _GuidanceStep);
        }
    }

    public void OnReceiveClickEvent(GameObject obj)
    {
        OnGuidanceClickEvent(obj);
    }

    /// <summary>
    /// Returns null for an empty name, an unregistered window or a missing public field. A field
    /// holding something other than a GameObject makes the cast throw.
    /// </summary>
    private GameObject GetTarget(UIASSETS_ID _UIASSETS_ID, string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        if (m_WindowViewDic.ContainsKey(_UIASSETS_ID))
        {
            Type _ViewType = m_WindowViewDic[_UIASSETS_ID].GetType();
            FieldInfo _Field = _ViewType.GetField(name);
            if (_Field == null)
            {
                return null;
            }
            object _Value = _Field.GetValue(m_WindowViewDic[_UIASSETS_ID]);
            GameObject _Target = (GameObject)_Value;
            return _Target;
        }
        return null;
    }

    /// <summary>
    /// Advances only when the clicked object is the target registered under the current GuideID;
    /// clicks on other registered targets are ignored.
    /// </summary>
    public void OnGuidanceClickEvent(GameObject _obj)
    {
        foreach (KeyValuePair<int, GuidanceStep> item in stepDic)
        {
            if (item.Key != GuideID)
            {
                continue;
            }
            if (_obj == item.Value.obj)
            {
                bClicknextstep = true;
                OnExecuteNext(NextGuideID);
                break;
            }
        }
    }

    /// <summary>
    /// Resolves the next row's button ahead of time, so the click monitor is already attached when
    /// that row starts. It retries each frame until the field yields an object, then clears
    /// m_Nextconfig to stop.
    /// </summary>
    private void UpdateRegisterBtn()
    {
        if (m_Nextstepobj == null && m_Nextconfig != null && !string.IsNullOrEmpty(m_Nextconfig.btnname))
        {
            m_Nextstepobj = GetTarget((UIASSETS_ID)m_Nextconfig.systemId, m_Nextconfig.btnname);
            if (m_Nextstepobj != null)
            {
                RegisterGuidance((short)m_Nextconfig.ID, m_Nextstepobj);
                m_Nextconfig = null;
            }
        }
    }

    private GameObject GetGuideObj(int Id)
    {
        if (stepDic.ContainsKey(Id))
        {
            return stepDic[Id].obj;
        }
        return null;
    }

    /// <summary>
    /// Unity's null check also rejects a registered window whose script has been destroyed.
    /// </summary>
    private bool ExistSystemUI(int systemId)
    {
        return m_WindowViewDic.ContainsKey((UIASSETS_ID)systemId) && m_WindowViewDic[(UIASSETS_ID)systemId] != null;
    }

    /// <summary>
    /// Besides clearing step state, setting bFirstEnterGame makes Update idle until OnTriggerGuide
    /// or OpenUIGuidanceView runs again.
    /// </summary>
    private void ResetGuide()
    {
        CurrTriggerLevel = 0;
        GuideID = 0;
        NextGuideID = 0;
        bFirstEnterGame = true;
        m_LastGuideBtn = null;
        m_LastGuideParentBtn = null;
        m_Config = null;
        m_Lastconstraint = -1;
        m_bNextguidance = false;
        m_Showguidancetime = 0f;
        m_Nextstepobj = null;
        m_Nextconfig = null;
        laststep = 0;
        step = 0;
        childstep = 0;
        _steptime = 0f;
        bSyncPoint = false;
        triggerconfig = null;
        btriggerguide = false;
        explainPosition = Vector3.zero;
        OnWaitCallBack = null;
        _waittime = 0f;
        // When the view exists it is ended and released, so the next OpenUIGuidanceView
        // creates a new one.
        if (m_SystemGuidanceView != null)
        {
            m_SystemGuidanceView.OnOverGuide();
        }
        m_SystemGuidanceView = null;
    }

    /// <summary>
    /// OnTriggerGuide repeats this gate and also requires the global guidance switch.
    /// </summary>
    public void OnOpenMainViewGuide(int level)
    {
        if (!OnWhetherGuide(CoreGame.Instance.ClientPlayerInstance.guidestep + 1, level))
        {
            return;
        }
        OnTriggerGuide(level);
    }

    public void OnTriggerGuide(int level)
    {
        if (!CommonDefines.bGuidance)
        {
            return;
        }
        if (!OnWhetherGuide(CoreGame.Instance.ClientPlayerInstance.guidestep + 1, level))
        {
            return;
        }
        // Clearing this lets Update start polling for the trigger target.
        bFirstEnterGame = false;
        OnStartTriggerGuide();
    }

    /// <summary>
    /// Each frame it shows an armed row, resolves a pending trigger target, pre-registers the next
    /// button, keeps the pointer on the button, then runs any deferred positioning.
    /// </summary>
    public void Update()
    {
        if (bFirstEnterGame)
        {
            return;
        }
        OnDetectionSystemUI();
        UpdateTriggerGuide();
        UpdateRegisterBtn();
        SyncPointPosition();
        if (OnWaitCallBack != null)
        {
            OnWaitCallBack();
        }
    }

    public void SetTranslucenceshade()
    {
        if (m_SystemGuidanceView != null)
        {
            m_SystemGuidanceView.SetTranslucenceshade(false);
        }
    }

    /// <summary>
    /// Rows with allregion 1 advance on a tap anywhere on the shade, not only on the target.
    /// </summary>
    public void OnClickShade()
    {
        if (m_Config != null && m_Config.allregion == 1)
        {
            bClicknextstep = true;
            OnExecuteNext(NextGuideID);
        }
    }

    /// <summary>
    /// -1 or an ID missing from the table ends the tutorial through ResetGuide. Otherwise the row's
    /// step and childstep become current and are armed after the row's delay.
    /// </summary>
    private void OnExecuteNext(int ID)
    {
        if (ID == -1)
        {
            ResetGuide();
            return;
        }
        SystemGuidance config = SingletonTable<SystemGuidanceManager>.Instance.GetItem(ID);
        if (config == null)
        {
            ResetGuide();
            return;
        }
        laststep = step;
        step = config.step;
        childstep = config.childstep;
        UpdateGuidanceStep(config.delayTime);
    }

    /// <summary>
    /// Advances as if the target were clicked, but only while the view exists and the player is
    /// still eligible for the next step.
    /// </summary>
    public void OnSpecialHandling()
    {
        if (m_SystemGuidanceView == null)
        {
            return;
        }
        if (!OnWhetherGuide(CoreGame.Instance.ClientPlayerInstance.guidestep + 1, CoreGame.Instance.ClientPlayerInstance.level))
        {
            return;
        }
        bClicknextstep = true;
        OnExecuteNext(NextGuideID);
    }

    public void OpenUIGuidanceView(Transform Container_Center)
    {
        if (!CommonDefines.bGuidance)
        {
            return;
        }
        if (CoreGame.Instance.ClientPlayerInstance.guidestep >= SingletonTable<SystemGuidanceManager>.Instance.GetMaxStep())
        {
            return;
        }
        // An ineligible player is still let through while laststep differs from step, that is,
        // while an advance to a new step is in progress.
        if (!OnWhetherGuide(CoreGame.Instance.ClientPlayerInstance.guidestep + 1, CoreGame.Instance.ClientPlayerInstance.level) && laststep != step)
        {
            return;
        }
        // Only the first call builds the view; it clears any leftover pointer and lifted button
        // and enables Update.
        if (m_SystemGuidanceView == null)
        {
            GameObject _GuidanceGo = UnityEngine.Object.Instantiate(Resources.Load("UI/UISystemGuidanceView")) as GameObject;
            ExtendMethod.SetMountPoint(_GuidanceGo.transform, Container_Center);
            m_SystemGuidanceView = _GuidanceGo.GetComponent<UISystemGuidanceView>();
            m_SystemGuidanceView.SetTranslucenceshade(false);
            OnRecoverGuide();
            OnRecoverGuideBtn();
            bFirstEnterGame = false;
        }
    }

    /// <summary>
    /// The next step for the player is guidestep + 1, and the trigger always starts at child 1.
    /// </summary>
    private void OnStartTriggerGuide()
    {
        step = CoreGame.Instance.ClientPlayerInstance.guidestep + 1;
        childstep = 1;
        triggerconfig = SingletonTable<SystemGuidanceManager>.Instance.GetData(step, childstep);
        if (triggerconfig != null)
        {
            CurrTriggerLevel = triggerconfig.level;
        }
        btriggerguide = true;
    }

    /// <summary>
    /// The trigger row is armed with no delay as soon as its window exposes the target.
    /// </summary>
    private void UpdateTriggerGuide()
    {
        if (btriggerguide && triggerconfig != null)
        {
            GameObject _Target = GetTarget((UIASSETS_ID)triggerconfig.systemId, triggerconfig.btnname);
            if (_Target != null)
            {
                RegisterGuidance((short)triggerconfig.ID, _Target);
                UpdateGuidanceStep(0f);
                btriggerguide = false;
                triggerconfig = null;
            }
        }
    }

    /// <summary>
    /// The row is loaded from the current step and childstep, not from NextGuideID. NextGuideID
    /// only gates the row against the trigger level.
    /// </summary>
    public void UpdateGuidanceStep(float _showtime = 0f)
    {
        // Example: if the table's last ID for CurrTriggerLevel is 120 and NextGuideID is 121, the
        // tutorial resets.
        if (!OnCurrWhetherGuide(NextGuideID))
        {
            ResetGuide();
            return;
        }
        SetPointHide();
        if (m_SystemGuidanceView != null)
        {
            m_SystemGuidanceView.SetTranslucenceshade(false);
        }
        // Calls within 0.5 seconds of the previous arm return after hiding the pointer, without
        // loading a new row.
        if (Time.time < _steptime)
        {
            return;
        }
        _steptime = Time.time + 0.5f;
        m_Config = SingletonTable<SystemGuidanceManager>.Instance.GetData(step, childstep);
        if (m_Config == null)
        {
            return;
        }
        GuideID = m_Config.ID;
        // OnDetectionSystemUI waits until this time before showing the row.
        m_Showguidancetime = Time.time + _showtime;
        m_bNextguidance = true;
        OnRecoverGuide();
        OnRecoverGuideBtn();
    }

    /// <summary>
    /// Sets the view's constraint flag from the row each frame its window is registered. It tries
    /// to show the row once the delay has passed.
    /// </summary>
    private void OnDetectionSystemUI()
    {
        if (m_bNextguidance && m_Config != null)
        {
            if (ExistSystemUI(m_Config.systemId))
            {
                m_SystemGuidanceView.SetConstraint(m_Config.constraint == 1);
            }
            if (Time.time > m_Showguidancetime)
            {
                OnShowCurrGuidance(m_Config);
            }
        }
    }

    private void OnShowCurrGuidance(SystemGuidance config)
    {
        GameObject _GuideObj = GetGuideObj(config.ID);
        if (_GuideObj == null)
        {
            return;
        }
        // A missing or inactive target makes this return without clearing m_bNextguidance, so the
        // show is retried next frame.
        if (!_GuideObj.activeInHierarchy)
        {
            return;
        }
        // Step 1, child 1 counts as the start of the tutorial.
        if (step == 1 && childstep == 1)
        {
            ReYunAnalytics.OnSystemStartGuide();
        }
        ReYunAnalytics.OnSystemGuideEvent(step, childstep);
        m_Lastconstraint = config.constraint;
        // On the system 46 screen, the buy button collider stays on unless the row targets
        // "guideClickItem".
        if (config.systemId == 46)
        {
            UISingleton<PartsShopCtrl>.Instance.SetBtnBuyBoxCollider(config.btnname != "guideClickItem");
        }
        m_SystemGuidanceView.SetAnyArea(config.allregion == 1);

        // The row type chooses which overlay parts are shown; an unknown type leaves them as they
        // are but still saves and advances.
        if (config.type == 1)
        {
            SetDialogBox(config);
        }
        else if (config.type == 2)
        {
            SetOperateExplain(config);
        }
        else if (config.type == 3)
        {
            SetThreeType(config);
        }
        else if (config.type == 4)
        {
            SetFourType(config);
        }
        else if (config.type == 5)
        {
            SetFiveType(config);
        }
        else if (config.type == 6)
        {
            SetSixType(config);
        }

        // Progress is encoded as step * 1000 + childstep, so step 3, child 2 is saved as 3002.
        if (config.savestep == 1)
        {
            ZalviTix.NetRequest.Send_Guide_Step(step * 1000 + childstep);
            CoreGame.Instance.ClientPlayerInstance.SetGuide(step * 1000 + childstep);
        }
        SetNextStep(config);
    }

    /// <summary>
    /// Only active while the guide is switched on and the player has started but not finished it. A
    /// win sends child 1 of the current step but stores the current child locally.
    /// </summary>
    public void SetLevelBattleSaveStep(bool victory)
    {
        if (!CommonDefines.bGuidance)
        {
            return;
        }
        if (CoreGame.Instance.ClientPlayerInstance.guidestep < 1)
        {
            return;
        }
        if (CoreGame.Instance.ClientPlayerInstance.guidestep >= SingletonTable<SystemGuidanceManager>.Instance.GetMaxStep())
        {
            return;
        }
        if (victory)
        {
            ZalviTix.NetRequest.Send_Guide_Step(step * 1000 + 1);
            CoreGame.Instance.ClientPlayerInstance.SetGuide(step * 1000 + childstep);
        }
        else
        {
            // A loss restarts the player's next step. SetNextStep computes the row after child 1,
            // and that row is executed; with child steps [1, 2, 3] this resumes at child 2.
            childstep = 1;
            step = CoreGame.Instance.ClientPlayerInstance.guidestep + 1;
            SystemGuidance config = SingletonTable<SystemGuidanceManager>.Instance.GetData(step, childstep);
            SetNextStep(config);
            OnExecuteNext(NextGuideID);
        }
    }

    /// <summary>
    /// Marks step 1, child 1 (1001) for a player who has no progress yet.
    /// </summary>
    public void SetLevelSaveStep()
    {
        if (CoreGame.Instance.ClientPlayerInstance.guidestep < 1)
        {
            ZalviTix.NetRequest.Send_Guide_Step(1001);
            CoreGame.Instance.ClientPlayerInstance.SetGuide(1001);
        }
    }

    /// <summary>
    /// Picks the child that follows the current one in the step's list. After the last child, the
    /// row's nextstep and nextchildstep apply. Example: with child steps [1, 2, 4], child 2 leads
    /// to child 4, and child 4 leads to the row's next step. A child that is not in the list looks
    /// up the same row again.
    /// </summary>
    private void SetNextStep(SystemGuidance config)
    {
        m_bNextguidance = false;
        int _nextstep = step;
        int _nextchildstep = childstep;
        List<int> _childsteps = SingletonTable<SystemGuidanceManager>.Instance.GetChildSteps(step);
        if (_childsteps.Contains(childstep))
        {
            int _index = _childsteps.IndexOf(childstep);
            if (_index >= _childsteps.Count - 1)
            {
                _nextstep = config.nextstep;
                _nextchildstep = config.nextchildstep;
            }
            else
            {
                _nextstep = step;
                _nextchildstep = _childsteps[_index + 1];
            }
        }
        // Clearing m_Nextstepobj makes UpdateRegisterBtn resolve the new next target. A missing
        // row sets -1, which ends the tutorial on the next advance.
        m_Nextconfig = SingletonTable<SystemGuidanceManager>.Instance.GetData(_nextstep, _nextchildstep);
        if (m_Nextconfig != null)
        {
            NextGuideID = m_Nextconfig.ID;
            m_Nextstepobj = null;
        }
        else
        {
            NextGuideID = -1;
        }
    }

    private void SetDialogBox(SystemGuidance config)
    {
        ExplainImgGuidance(config);
    }

    /// <summary>
    /// Type 1 shows only the shade; it does not position anything or lift a button.
    /// </summary>
    private void ExplainImgGuidance(SystemGuidance config)
    {
        m_SystemGuidanceView.SetOperateExplain(false);
        m_SystemGuidanceView.SetPointTo(false);
        m_SystemGuidanceView.SetTranslucenceshade(true);
    }

    /// <summary>
    /// Type 2 shows the pointer, the explain text and the shade, with the text offset by the row's
    /// dialog coordinates.
    /// </summary>
    private void SetOperateExplain(SystemGuidance config)
    {
        GameObject _GuideObj = GetGuideObj(config.ID);
        SetPointToGuidance(config);
        explainPosition.x = config.dialog_x;
        explainPosition.y = config.dialog_y;
        SetPointToPosition(_GuideObj, config, explainPosition);
    }

    private void SetPointToGuidance(SystemGuidance config)
    {
        m_SystemGuidanceView.SetOperateExplain(true);
        m_SystemGuidanceView.SetPointTo(true);
        m_SystemGuidanceView.SetlblExplain(config.dialog);
        m_SystemGuidanceView.SetTranslucenceshade(true);
    }

    /// <summary>
    /// Type 3 shows the pointer and the shade but no text.
    /// </summary>
    private void SetThreeType(SystemGuidance config)
    {
        explainPosition.x = config.dialog_x;
        explainPosition.y = config.dialog_y;
        GameObject _GuideObj = GetGuideObj(config.ID);
        SetPointToPosition(_GuideObj, config, explainPosition);
        m_SystemGuidanceView.SetOperateExplain(false);
        m_SystemGuidanceView.SetPointTo(true);
        m_SystemGuidanceView.SetTranslucenceshade(true);
    }

    /// <summary>
    /// Type 4 shows the pointer without the shade.
    /// </summary>
    private void SetFourType(SystemGuidance config)
    {
        explainPosition.x = config.dialog_x;
        explainPosition.y = config.dialog_y;
        GameObject _GuideObj = GetGuideObj(config.ID);
        SetPointToPosition(_GuideObj, config, explainPosition);
        m_SystemGuidanceView.SetOperateExplain(false);
        m_SystemGuidanceView.SetPointTo(true);
        m_SystemGuidanceView.SetTranslucenceshade(false);
    }

    /// <summary>
    /// Type 5 shows the text and the shade without the pointer.
    /// </summary>
    private void SetFiveType(SystemGuidance config)
    {
        explainPosition.x = config.dialog_x;
        explainPosition.y = config.dialog_y;
        GameObject _GuideObj = GetGuideObj(config.ID);
        SetPointToPosition(_GuideObj, config, explainPosition);
        m_SystemGuidanceView.SetPointTo(false);
        m_SystemGuidanceView.SetOperateExplain(true);
        m_SystemGuidanceView.SetlblExplain(config.dialog);
        m_SystemGuidanceView.SetTranslucenceshade(true);
    }

    /// <summary>
    /// Type 6 hides the pointer, text and shade but still lifts the button.
    /// </summary>
    private void SetSixType(SystemGuidance config)
    {
        explainPosition.x = config.dialog_x;
        explainPosition.y = config.dialog_y;
        GameObject _GuideObj = GetGuideObj(config.ID);
        SetPointToPosition(_GuideObj, config, explainPosition);
        m_SystemGuidanceView.SetOperateExplain(false);
        m_SystemGuidanceView.SetPointTo(false);
        m_SystemGuidanceView.SetTranslucenceshade(false);
    }

    /// <summary>
    /// Stacks the overlay above the button's highest parent panel. With a top depth of 10, the
    /// overlay root gets 61, the button's own panel 62 and the pointer layer 63. The added panel is
    /// removed again by OnRecoverGuideBtn.
    /// </summary>
    private void SetPointToPosition(GameObject _CurrGuideBtn, SystemGuidance config, Vector3 Offset)
    {
        if (_CurrGuideBtn != null)
        {
            m_lastUIAssetsId = config.systemId;
            UIPanel[] _ParentPanels = _CurrGuideBtn.GetComponentsInParent<UIPanel>();
            int _depth = GetDepth(_ParentPanels);
            UIPanel _BtnPanel = _CurrGuideBtn.GetComponent<UIPanel>();
            if (_BtnPanel == null)
            {
                _BtnPanel = _CurrGuideBtn.AddComponent<UIPanel>();
            }
            m_SystemGuidanceView.UIRoot.depth = _depth + 50 + 1;
            m_SystemGuidanceView.GuidanceParent.GetComponent<UIPanel>().depth = _depth + 50 + 3;
            _BtnPanel.depth = _depth + 50 + 2;
            _BtnPanel.sortingOrder = config.systemId == 47 ? 1 : 0;

            bSyncPoint = true;
            bClicknextstep = false;
            // Toggling the object runs its disable and enable handlers after the panel change.
            _CurrGuideBtn.SetActive(false);
            _CurrGuideBtn.SetActive(true);
            m_LastGuideBtn = _CurrGuideBtn.transform;
            _waittime = Time.time + 0.1f;
            // Offset is a struct parameter, so the callback keeps this row's offset even if
            // explainPosition changes before it runs.
            OnWaitCallBack = () => SetLocalPosition(Offset);
        }
        // The pointer layer is toggled even when there is no target.
        m_SystemGuidanceView.GuidanceParent.gameObject.SetActive(false);
        m_SystemGuidanceView.GuidanceParent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Keeps the pointer on the button's world position every frame while a lifted button exists.
    /// </summary>
    private void SyncPointPosition()
    {
        if (bSyncPoint && m_SystemGuidanceView != null && m_SystemGuidanceView.PointTo != null && m_LastGuideBtn != null)
        {
            m_SystemGuidanceView.PointTo.transform.position = m_LastGuideBtn.position;
        }
    }

    /// <summary>
    /// A target destroyed before the player advanced hides the pointer and skips to the next row,
    /// unless no next row has been computed (0) or the chain has ended (-1).
    /// </summary>
    private void OnDestroyCallBack()
    {
        if (bClicknextstep)
        {
            return;
        }
        if (m_SystemGuidanceView == null)
        {
            return;
        }
        m_SystemGuidanceView.SetPointTo(false);
        if (NextGuideID != 0 && NextGuideID != -1)
        {
            OnExecuteNext(NextGuideID);
        }
    }

    /// <summary>
    /// Returns -1 for an empty array, giving overlay depths of 50, 51 and 52.
    /// </summary>
    private int GetDepth(UIPanel[] panels)
    {
        int _maxdepth = -1;
        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i].depth > _maxdepth)
            {
                _maxdepth = panels[i].depth;
            }
        }
        return _maxdepth;
    }

    /// <summary>
    /// Waits until 0.1 seconds after the request, then places the pointer and text. It keeps
    /// retrying while the button is null.
    /// </summary>
    private void SetLocalPosition(Vector3 Offset)
    {
        if (Time.time < _waittime)
        {
            return;
        }
        if (m_LastGuideBtn != null)
        {
            m_SystemGuidanceView.SetPointToLocalPosition(m_LastGuideBtn.localPosition);
            m_SystemGuidanceView.SetOperateExplainLocalPosition(Offset);
            OnWaitCallBack = null;
        }
    }

    private void SetPointHide()
    {
        if (m_SystemGuidanceView != null)
        {
            m_SystemGuidanceView.SetPointTo(false);
        }
    }

    /// <summary>
    /// Stops pointer syncing and hides both the pointer and the text.
    /// </summary>
    private void OnRecoverGuide()
    {
        bSyncPoint = false;
        SetPointHide();
        if (m_SystemGuidanceView != null)
        {
            m_SystemGuidanceView.SetOperateExplain(false);
        }
    }

    /// <summary>
    /// Removes the panel added when the button was lifted and toggles the button. On the system 46
    /// screen, the two named buttons are not toggled.
    /// </summary>
    private void OnRecoverGuideBtn()
    {
        if (m_LastGuideBtn != null)
        {
            UIPanel _BtnPanel = m_LastGuideBtn.GetComponent<UIPanel>();
            if (_BtnPanel != null)
            {
                UnityEngine.Object.Destroy(_BtnPanel);
                if (m_lastUIAssetsId == 46)
                {
                    if (m_LastGuideBtn.gameObject.name != "Btn_PartsShop" && m_LastGuideBtn.gameObject.name != "Btn_meCatpark")
                    {
                        m_LastGuideBtn.gameObject.SetActive(false);
                        m_LastGuideBtn.gameObject.SetActive(true);
                    }
                }
                else
                {
                    m_LastGuideBtn.gameObject.SetActive(false);
                    m_LastGuideBtn.gameObject.SetActive(true);
                }
            }
            m_LastGuideBtn = null;
        }
    }

    /// <summary>
    /// Passes when the given ID does not exceed the last table ID for the level that started the
    /// tutorial.
    /// </summary>
    private bool OnCurrWhetherGuide(int _Id)
    {
        int _lastId = SingletonTable<SystemGuidanceManager>.Instance.GetLastIDByLevel(CurrTriggerLevel);
        return _lastId >= _Id;
    }

    /// <summary>
    /// Eligible when the step's first child row exists, the player has not finished every step, and
    /// the level reaches the row's level.
    /// </summary>
    private bool OnWhetherGuide(int _step, int level)
    {
        SystemGuidance config = SingletonTable<SystemGuidanceManager>.Instance.GetData(_step, 1);
        if (config == null)
        {
            return false;
        }
        if (CoreGame.Instance.ClientPlayerInstance.guidestep >= SingletonTable<SystemGuidanceManager>.Instance.GetMaxStep())
        {
            return false;
        }
        return level >= config.level;
    }
}
