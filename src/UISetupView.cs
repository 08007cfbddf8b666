/*
 * Settings window with a version label, a rotation-rate slider, on/off button pairs for sound,
 * music and shock, control-mode and camera-angle toggles, an about panel and a feedback input.
 * Clicks are matched by object name and forwarded as string events through UIDispatcher. The
 * public setters such as OnSoundOff or SetCameraAngleSwitchover update the buttons when they are
 * called from outside this class. SetOutside runs in OnAwake with SetupCtrl.bOutside and picks the
 * outer or inner panel. The inner layout raises the window's draw order and blocks car control,
 * and BeforeOnDestroy gives car control back.
 */
using UnityEngine;
using System;

public class UISetupView : UIWindowViewBase
{
    [SerializeField]
    private UIPanel root;
    [SerializeField]
    private GameObject soundOffBtn;
    [SerializeField]
    private GameObject soundOffgrayBtn;
    [SerializeField]
    private GameObject musicOffBtn;
    [SerializeField]
    private GameObject musicOffgrayBtn;
    [SerializeField]
    private GameObject shockOffBtn;
    [SerializeField]
    private GameObject shockOffgrayBtn;

    [SerializeField]
    private GameObject PatternSwitchover;
    public GameObject PatternSwitchoverBtn;
    [SerializeField]
    public GameObject TouchSprite;
    [SerializeField]
    private GameObject JoystickSprite;
    [SerializeField]
    private UISprite TouchBackground;
    [SerializeField]
    private UISprite JoysticBackground;
    [SerializeField]
    private GameObject CameraAngleSwitchover;
    [SerializeField]
    private GameObject LowAngleBtn;
    [SerializeField]
    private GameObject HighAngleBtn;
    [SerializeField]
    private UISprite LowAngleBackground;
    [SerializeField]
    private UISprite HighAngleBackground;
    [SerializeField]
    private GameObject ExitCouncilBtn;
    //控制面板
    [SerializeField]
    private GameObject Outside;
    [SerializeField]
    private GameObject InSide;

    [SerializeField]
    private GameObject about;
    [SerializeField]
    private GameObject BackBtnAbout;
    [SerializeField]
    private GameObject AboutBtn;
    [SerializeField]
    private GameObject ExitGameBtn;
    [SerializeField]
    private GameObject ExitAccBtn;

    /// <summary>
    /// The slider's value is the player's CarRotateRate plus 0.5; SetUI writes it and
    /// OnRotateRateSlider reads it back.
    /// </summary>
    [SerializeField]
    private UISlider RotateRateSlider;

    [SerializeField]
    private GameObject SubmitBtn;
    /// <summary>
    /// Holds the feedback text; GetProblemfeed reads it and ClearContent empties it.
    /// </summary>
    [SerializeField]
    private UIInput ProblemfeedInput;

    [SerializeField]
    private UILabel lblversion;

    /// <summary>
    /// Awake runs before Start, so the panel choice and ViewGrade are set before OnStart and SetUI
    /// run.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();
        SetOutside(UISingleton<SetupCtrl>.Instance.bOutside);
    }

    protected override void OnStart()
    {
        // base.OnStart wires btnBack first. The view then registers with UISystemGuidanceMgr under
        // its asset id and fills the version label and the slider.
        base.OnStart();
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UISetupView,this);
        SetUI();
    }

    /// <summary>
    /// true shows only Outside and makes the window mainpop, so UIWindowViewBase.Open closes a
    /// previous main or mainpop window. false shows only InSide and takes the branch below.
    /// </summary>
    public void SetOutside(bool bOutside)
    {

        Outside.SetActive(bOutside);
        InSide.SetActive(!bOutside);

        if (!bOutside)
        {
            // As secondary, OnBack in UIWindowViewBase closes this window without reopening the
            // last window in the history.
            ViewGrade = UIViewGrade.secondary;
            root.depth = 100;
            // A fixed render queue starting at 5000 makes this panel draw after panels that have
            // lower queues; depth 100 orders it among panels.
            root.renderQueue = UIPanel.RenderQueue.StartAt;
            root.startingRenderQueue = 5000;

            //车锁定
            if (CoreGame.Instance.GameLogicInstance != null
            && CoreGame.Instance.GameLogicInstance.CarOwner != null
            && CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour != null
            && CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr != null)
            {
                // Car operation is disabled only when the whole chain from GameLogicInstance to
                // m_CarOperationMgr exists; otherwise the step is skipped.
                CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.SetCanOperation(false);
            }
        }
        else
        {
            ViewGrade = UIViewGrade.mainpop;
        }
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        // base.OnGetBtnClick in UIViewBase is empty, and the click sound has already played in
        // OnClickBtn.
        base.OnGetBtnClick(go);

        // Names are compared ordinally and case-sensitively, and the first match in this order
        // wins, so two buttons sharing a name would both raise the earlier event. A null button
        // reference just skips its branch.
        if (soundOffBtn != null && go.name.Equals(soundOffBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_soundoffbtn");
        }
        else if (soundOffgrayBtn != null && go.name.Equals(soundOffgrayBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_soundoffgraybtn");
        }
        else if (musicOffBtn != null && go.name.Equals(musicOffBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_musicoffbtn");
        }
        else if (musicOffgrayBtn != null && go.name.Equals(musicOffgrayBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_musicoffgraybtn");
        }
        else if (shockOffBtn != null && go.name.Equals(shockOffBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_shockOffBtn");
        }
        else if (shockOffgrayBtn != null && go.name.Equals(shockOffgrayBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_shockOffgrayBtn");
        }

        else if (BackBtnAbout != null && go.name.Equals(BackBtnAbout.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_BackBtnAbout");
        }

        else if (AboutBtn != null && go.name.Equals(AboutBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_AboutBtn");
        }

        else if (ExitGameBtn != null && go.name.Equals(ExitGameBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_ExitGameBtn");
        }

        else if (ExitAccBtn != null && go.name.Equals(ExitAccBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_ExitAccBtn");
        }

        else if (ExitCouncilBtn != null && go.name.Equals(ExitCouncilBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_ExitCouncilBtn");
        }
        else if (PatternSwitchoverBtn != null && go.name.Equals(PatternSwitchoverBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_PatternSwitchoverBtn");
        }
        else if (LowAngleBtn != null && go.name.Equals(LowAngleBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_LowAngleBtn");
        }
        else if (HighAngleBtn != null && go.name.Equals(HighAngleBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_HighAngleBtn");
        }
        else if (SubmitBtn != null && go.name.Equals(SubmitBtn.name, StringComparison.Ordinal))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISetupView_SubmitBtn");
        }
    }

    public string GetProblemfeed()
    {
        // Returns the input's current text as typed.
        return ProblemfeedInput.value;
    }

    public void ClearContent() {
        ProblemfeedInput.value = string.Empty;
    }

    protected override void OnOpen()
    { }

    public void SetUI()
    {
        // Shows the application version from Unity's Application.version.
        lblversion.text = string.Format("版本 {0}", Application.version);

        // Example: a CarRotateRate of 0 puts the slider at 0.5, and a rate of -0.2 puts it at 0.3.
        float temprate = CoreGame.Instance.ClientPlayerInstance.CarRotateRate + 0.5f;
        RotateRateSlider.value = temprate;
    }

    public void OnRotateRateSlider()
    {
        // Reverses the offset in SetUI: a slider value of 0.8 stores a rate of 0.3 on the player.
        float temprate = RotateRateSlider.value - 0.5f;
        CoreGame.Instance.ClientPlayerInstance.SetCarRotateRate(temprate);
    }

    public void SetaboutUI(bool boo)
    {
        // Shows or hides the about panel; the dispatched AboutBtn and BackBtnAbout events are the
        // clicks that pair with it.
        about.SetActive(boo);
    }

    public void OnSoundOff(bool off)
    {
        // true shows the gray button and hides the normal one, and false does the reverse, so
        // exactly one of the pair is visible. The music and shock setters below follow the same
        // pattern.
        if (off)
        {
            soundOffgrayBtn.SetActive(true);
            soundOffBtn.SetActive(false);
        }
        else
        {
            soundOffgrayBtn.SetActive(false);
            soundOffBtn.SetActive(true);
        }
    }

    public void OnMusicOff(bool off)
    {
        if (off)
        {
            musicOffgrayBtn.SetActive(true);
            musicOffBtn.SetActive(false);
        }
        else
        {
            musicOffgrayBtn.SetActive(false);
            musicOffBtn.SetActive(true);
        }
    }

    public void OnShockOff(bool off)
    {
        if (off)
        {
            shockOffgrayBtn.SetActive(true);
            shockOffBtn.SetActive(false);
        }
        else
        {
            shockOffgrayBtn.SetActive(false);
            shockOffBtn.SetActive(true);
        }
    }

    public void SetPatternSwitchover(bool bJoystick)
    {
        // true shows TouchSprite and hides JoystickSprite, and false does the reverse.
        JoystickSprite.SetActive(!bJoystick);
        TouchSprite.SetActive(bJoystick);
    }

    public void SetCameraAngleSwitchover(bool blow)
    {
        // true shows HighAngleBtn and hides LowAngleBtn, and false does the reverse.
        LowAngleBtn.SetActive(!blow);
        HighAngleBtn.SetActive(blow);
    }

    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();

        // Calls SetRootLocalPostion(false, true) on the currency UI as the window goes away.
        UISingleton<CurrencyResCtrl>.Instance.SetRootLocalPostion(false, true);

        //车解锁
        if (CoreGame.Instance.GameLogicInstance != null
            && CoreGame.Instance.GameLogicInstance.CarOwner != null
            && CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour != null
            && CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr != null)
        {
            // Runs whenever the chain exists, whether or not SetOutside disabled car operation
            // earlier.
            CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.SetCanOperation(true);
        }
    }
}
