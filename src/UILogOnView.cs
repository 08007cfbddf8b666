/*
 * Runs the login window. OnStart shows the logo effect and a random background, then calls
 * AssetsDownLoad.DownLoadAllAssetsTxt after three seconds. It also writes the application version
 * label and sets the player's guide to 0. Clicks on LoginBtn, Btn_Loginnoacc, qq and wx become
 * named dispatcher events. LoginSDKFinish hides the account panels and starts a spinning connect
 * indicator, and LoginSDKFail shows the account choice again. The slider and version label report
 * unpack and update progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public  class UILogOnView : UIWindowViewBase
{
   [SerializeField]
   private GameObject LoginBtn ;
   [SerializeField]
   private GameObject Btn_Loginnoacc;
  [SerializeField]
  private UIInput Accountnumber;
  [SerializeField]
  private UIInput Password;
  [SerializeField]
  private GameObject Acc;

  [SerializeField]
  private GameObject noacc;


  [SerializeField]
  private GameObject yyb;

  [SerializeField]
  protected Texture[] BgTextures;

	[SerializeField]
	private GameObject _HealthAdvice;

	[SerializeField]
	private GameObject effect_ui_logo;

	[SerializeField]
	private UITexture background;

  [SerializeField]
  private GameObject qq;
  [SerializeField]
  private GameObject wx;

  [SerializeField]
  private GameObject connect;

  [SerializeField]
  private Transform connectRotateObj;

  [SerializeField]
  private Animation connectAni;

  private bool bRotate = false;


  [SerializeField]
  private UISlider _slider;

  [SerializeField]
  private UILabel _lblVersion;

  [SerializeField]
  private UILabel _lblunityversion;

  #region Function

  #region

  //重载此方法设置控件回调
  protected override void OnGetBtnClick(GameObject go) {
    // Each branch returns after dispatching, so only the first case-insensitive name match fires.
    if (LoginBtn != null) {
      if (go.name.Equals(LoginBtn.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UILogOnView_btnLogOn");
        return;
      }
    }

    if (Btn_Loginnoacc != null) {
      if (go.name.Equals(Btn_Loginnoacc.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UILogOnView_Btn_Loginnoacc");
        return;
      }
    }

    if (qq != null) {
      if (go.name.Equals(qq.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UILogOnView_qq");
        return;
      }
    }

    if (wx != null) {
      if (go.name.Equals(wx.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UILogOnView_wx");
      }
    }
  }

  public void LoginSDKFinish() {
    connect.SetActive(true);
    connectAni.Play();
    Acc.SetActive(false);
    noacc.SetActive(false);
    yyb.SetActive(false);
    // Sets the flag that OnUpdate reads to spin connectRotateObj; the animation loops because
    // OnStart set WrapMode.Loop.
    bRotate = true;
  }

  public void LoginSDKFail() {
    connect.SetActive(false);
    // Hides the indicator and shows the account choice again; SetAccVisble(true) also hides the
    // health advice.
    SetAccVisble(true);
  }

  #region UIWindowViewBase

  protected override void OnStart() {
		base.OnStart();

    OnFinishCallBack();

    connectAni.wrapMode = WrapMode.Loop;

    _lblunityversion.text = string.Format("版本 {0}", Application.version);

    CoreGame.Instance.ClientPlayerInstance.SetGuide(0);
  }

  private void OnFinishCallBack() {

    effect_ui_logo.SetActive(true);
    // Integer Random.Range gives 0..cnt-1. With an empty array the loop never runs and the
    // background keeps its texture.
    int cnt = BgTextures.Length;
    int index = UnityEngine.Random.Range(0, cnt);
    for (int i = 0; i < cnt; i++) {
      if (index == i) {
        background.mainTexture = BgTextures[i];
      }
    }
    if (!background.gameObject.activeInHierarchy)
      background.gameObject.SetActive(true);

    UISingleton<AccountCtrl>.Instance.SetLogoObj(false);
    // The coroutine runs on this component, so destroying the window within the three seconds
    // stops it before the download call.
    StartCoroutine(OpenLogOnWindow());
  }

  private IEnumerator OpenLogOnWindow() {
    yield return new WaitForSeconds(3f);

    AssetsDownLoad.Instance.DownLoadAllAssetsTxt();
  }

  protected override void OnOpen() {

  }

  #endregion
  #endregion


  public string GetAccountnumber() {
    return Accountnumber.value;
  }

  public string GetPassword() {
    // A missing Password input returns an empty string; GetAccountnumber has no such check.
    if(Password==null) {
      return string.Empty;
    }

    return Password.value;
  }

  #region Function

  protected override void OnUpdate() {
    base.OnUpdate();
    if (bRotate) {
      connectRotateObj.Rotate(0f, 0f, 240f * Time.deltaTime);
    }
  }

  #endregion

  protected override void BeforeOnDestroy() {
		base.BeforeOnDestroy();

    connectAni.Stop();
    bRotate = false;
  }

  #endregion


  public void SetAccVisble(bool b) {
    // On the YYB channel the yyb panel is used in place of noacc. The health advice is visible
    // exactly when that panel is hidden.
    if (CommonDefines._EchannelType == EchannelType.YYB) {
      yyb.SetActive(b);
    }
    else {
      noacc.SetActive(b);
    }
 
    _HealthAdvice.SetActive(!b);
  }

  public void SetSlider(float value) {
    // The slider is shown again if HideSlider turned it off. The value is passed through
    // unchanged, so callers supply the slider's 0-1 fraction.
    if (!_slider.gameObject.activeInHierarchy) {
      _slider.gameObject.SetActive(true);
    }
    _slider.value = value;
  }

  public void HideSlider() {
    _slider.gameObject.SetActive(false);
  }

  public void SetUnPack_lblVersion() {
    if (!_lblVersion.gameObject.activeInHierarchy) {
      _lblVersion.gameObject.SetActive(true);
    }

    _lblVersion.text = "数据加载中,请稍等,加载不费流量";
  }

  public void SetUpdate_lblVersion(string str) {
    if(!_lblVersion.gameObject.activeInHierarchy) {
      _lblVersion.gameObject.SetActive(true);
    }

    _lblVersion.text = "资源更新中   " + str;
  }

  public void Hide_lblVersion() {
    _lblVersion.gameObject.SetActive(false);
  }

}
