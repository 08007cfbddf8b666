/*
 * Handles the settings window. Each on/off pair (an off button and a grey button) updates the
 * view. For sound, music and vibration it writes a PlayerPrefs value and calls the player
 * instance's matching Read method; sound and music also set the volume first. Camera-angle buttons
 * store a pref, set the player's angle and apply it to the battle camera. Other buttons open the
 * about panel or the exit prompt, mail feedback, or call SDK exit. When the window is created, its
 * toggles are set from the player's current values.
 */
using UnityEngine;
using ZalviTix;
/// <summary>
/// 设置
/// </summary>
public class SetupCtrl : UISingleton<SetupCtrl>, ISystemCtrl
{
    #region 变量

    public UISetupView m_UISetupView;

    public bool bOutside;

    #endregion

    #region 构造函数

    public SetupCtrl()
    {
        // Every listener added here is removed in Dispose.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_soundoffbtn", SetupViewSoundoff);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_soundoffgraybtn", SetupViewSoundoffgray);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_musicoffbtn", SetupViewMusic);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_musicoffgraybtn", SetupViewMusicoffgray);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_shockOffBtn", SetupViewShock);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_shockOffgrayBtn", SetupViewShockoffgray);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_BackBtnAbout", SetupViewBackBtnAbou);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_AboutBtn", SetupAboutBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_ExitGameBtn", SetupViewExitGameBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_ExitAccBtn", SetupViewExitAccBtn);
      
      
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_ExitCouncilBtn", OnExitCouncil);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_LowAngleBtn", OnLowAngleBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_HighAngleBtn", OnHighAngleBtn);
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISetupView_SubmitBtn", SetUpSubmitBtn);
    }

	private void SetUpSubmitBtn(object[] p)
	{
		// Feedback shorter than 20 chars shows message 1011 and sends nothing. For example, 19
		// chars are rejected and 20 are mailed. The input is cleared only after sending.
		string str = m_UISetupView.GetProblemfeed ();
		if (str.Length < 20) {
			UISingleton<MessageCtrl>.Instance.Show(1011,UIMessageType.none);
			return;
		}
		NetRequest.Send_Mail (str);
		m_UISetupView.ClearContent ();
	}
	

    private void OnHighAngleBtn(object[] p)
    {
        // Pref 0 pairs with CameraAngle.low and view flag false. The low-angle button stores 1
        // with CameraAngle.high and flag true, which matches the check GetUIWindowViewBase uses.
        m_UISetupView.SetCameraAngleSwitchover(false);
        PlayerPrefs.SetInt("Prefs_CameraAngle", 0);
        CoreGame.Instance.ClientPlayerInstance.SetCameraAngel(CameraAngle.low);
		UISingleton<BattleCtrl>.Instance.SetCameraAngle();
    }

    private void OnLowAngleBtn(object[] p)
    {
        
        m_UISetupView.SetCameraAngleSwitchover(true);
        PlayerPrefs.SetInt("Prefs_CameraAngle", 1);
        CoreGame.Instance.ClientPlayerInstance.SetCameraAngel(CameraAngle.high);
		UISingleton<BattleCtrl>.Instance.SetCameraAngle();
    }

    private void OnExitCouncil(object[] p)
    {
        // Mode 1 is set before the window opens so that the prompt knows which exit it is asking
        // about.
        UISingleton<ExitPromptboxCtrl>.Instance.SetData(1);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIExitPromptboxpanel);
    }

    private void SetupViewExitGameBtn(object[] p)
    {
        SDKCallbakcManamger.instance.ExitGame();
    }

    private void SetupViewExitAccBtn(object[] p)
    {

        SDKCallbakcManamger.instance.ExitAcc();

    }

    private void SetupAboutBtn(object[] p)
    {
        m_UISetupView.SetaboutUI(true);
    }

    private void SetupViewBackBtnAbou(object[] p)
    {
        m_UISetupView.SetaboutUI(false);
    }

    private void SetupViewMusicoffgray(object[] p)
    {
        // The grey button turns music on with value 1, and the off button stores 0.
        // GetUIWindowViewBase treats 0 as off.
        m_UISetupView.OnMusicOff(false);
        SetMusicesetup(1);
    }

    private void SetupViewMusic(object[] p)
    {
        m_UISetupView.OnMusicOff(true);
        SetMusicesetup(0);
    }

    /// <summary>
    /// Order: apply the volume, persist it, then have the player reread it so the two agree.
    /// </summary>
    private void SetMusicesetup(float value)
    {
        SoundTools.ControlMusicVolume(value);
        PlayerPrefs.SetFloat("Prefs_musicesetup", value);
        CoreGame.Instance.ClientPlayerInstance.ReadMusicesetup();
    }

    private void SetupViewSoundoffgray(object[] p)
    {
        // Same 1 = on and 0 = off encoding as music, with the matching sound pref key.
        m_UISetupView.OnSoundOff(false);
        SetSoundsetup(1);
    }

    private void SetupViewSoundoff(object[] p)
    {
        m_UISetupView.OnSoundOff(true);
        SetSoundsetup(0);

    }
    /// <summary>
    /// Same steps as SetMusicesetup, for sound effects.
    /// </summary>
    private void SetSoundsetup(float value)
    {
        SoundTools.ControlSoundVolume(value);
        PlayerPrefs.SetFloat("Prefs_soundsetup", value);
        CoreGame.Instance.ClientPlayerInstance.ReadSoundsetup();
    }
    private void SetupViewShockoffgray(object[] p)
    {
        m_UISetupView.OnShockOff(false);
        SetShocksetup(1);
    }

    private void SetupViewShock(object[] p)
    {
        m_UISetupView.OnShockOff(true);
        SetShocksetup(0);
    }

    /// <summary>
    /// No audio call here: only the pref is written and reread by the player.
    /// </summary>
    private void SetShocksetup(float value)
    {
        PlayerPrefs.SetFloat("Prefs_shocksetup", value);
        CoreGame.Instance.ClientPlayerInstance.ReadShocksetup();
    }

    private void SetUpExchangeBtn(object[] p)
    {
    }

    #endregion

    #region 方法

    public void SetbOutside(bool boo)
    {
        bOutside = boo;
    }

    public void OpenView(UIASSETS_ID type)
    {
        // Also moves the currency root while settings are open.
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
        UISingleton<CurrencyResCtrl>.Instance.SetRootLocalPostion(true, true);
    }

    /// <summary>
    /// Syncs each toggle with the stored settings: a value of 0 shows off, and any non-low camera
    /// angle shows the high state.
    /// </summary>
    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UISetupView = obj.GetComponent<UISetupView>();
        m_UISetupView.OnSoundOff(CoreGame.Instance.ClientPlayerInstance.soundsetup == 0);
        m_UISetupView.OnMusicOff(CoreGame.Instance.ClientPlayerInstance.musicesetup == 0);
        m_UISetupView.OnShockOff(CoreGame.Instance.ClientPlayerInstance.shocksetup == 0);
        m_UISetupView.SetCameraAngleSwitchover(!(CoreGame.Instance.ClientPlayerInstance.gCameraAngle == CameraAngle.low));
    }

    #endregion

    #region virtual function

    public override void Dispose()
    {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_soundoffbtn", SetupViewSoundoff);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_soundoffgraybtn", SetupViewSoundoffgray);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_musicoffbtn", SetupViewMusic);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_musicoffgraybtn", SetupViewMusicoffgray);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_shockOffBtn", SetupViewShock);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_shockOffgrayBtn", SetupViewShockoffgray);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_BackBtnAbout", SetupViewBackBtnAbou);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_AboutBtn", SetupAboutBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_ExitGameBtn", SetupViewExitGameBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_ExitAccBtn", SetupViewExitAccBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_ExitCouncilBtn", OnExitCouncil);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_LowAngleBtn", OnLowAngleBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_HighAngleBtn", OnHighAngleBtn);
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISetupView_SubmitBtn", SetUpSubmitBtn);

    }

    #endregion

}
