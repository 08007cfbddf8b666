/*
 * Shows the loading screen. OnStart shows either the guidance picture or a random background and
 * hides the waiting root. OnUpdate animates a dotted waiting label and forwards each frame to
 * LoadingCtrl.Update. SetSlider maps a 0-100 percentage onto the bar and its label.
 */
using UnityEngine;
using System;

public class UILoadingView : UIWindowViewBase {
  [SerializeField]
  private UISlider Slider_Loading;
  [SerializeField]
  private UILabel lab_Percentage;

  [SerializeField]
  private GameObject GuidanceTexture;
  [SerializeField]
  private UITexture NormalTexture;

  [SerializeField]
  private GameObject effect_ui_newloding;

  [SerializeField]
  protected Texture[] BgTextures;


  [SerializeField]
  private UILabel lblprompt;

  [SerializeField]
  private UILabel lblwaiting;

  [SerializeField]
  private GameObject waitingroot;

  #region Filed

  float value;

  int filetilenum;

  int curfilenum;

  public float closeViewTime;


  #endregion

  protected override void OnStart() {
    base.OnStart();
  

    if (!UIGuidanceMgr.StopGuidance) {
      SetGuidanceMgr();
    }
    else {
      // closeViewTime is 0 for the normal background; SetGuidanceMgr sets it to 3.
      closeViewTime = 0f;
      GuidanceTexture.SetActive(false);

      int cnt = BgTextures.Length;
      // Integer Random.Range excludes the upper bound, so index is 0..cnt-1. With no textures the
      // loop never runs and the texture is left unchanged.
      int index = UnityEngine.Random.Range(0, cnt);
      for (int i = 0; i < cnt; i++) {
        if (index == i) {
          NormalTexture.mainTexture = BgTextures[i];
        }
      }
      if (!NormalTexture.gameObject.activeInHierarchy)
        NormalTexture.gameObject.SetActive(true);
    }
    SetWaitingroot(false);
  }

  //新手的。
  public void SetGuidanceMgr() {
    GuidanceTexture.SetActive(true);
    if (NormalTexture.gameObject.activeInHierarchy)
      NormalTexture.gameObject.SetActive(false);
    closeViewTime = 3f;
  }

  protected override void OnUpdate() {
    base.OnUpdate();
    SetWaiting();
    UISingleton<LoadingCtrl>.Instance.Update();
  }

  private int waitingpointindex = 0;

  private float waitingtime = 0f;
  void SetWaiting() {
    if (Time.time> waitingtime) {
      if(lblwaiting==null) {
        return;
      }
      string temp = string.Empty;;
      // The label gets waitingpointindex dots (0 to 5), then the index advances and wraps at 6. It
      // cycles through 0 to 5 dots every half second, three seconds per cycle.
      for(int i=0;i<6;i++) {
        if(waitingpointindex>i) {
          temp += ".";
        }
      }
      lblwaiting.text = string.Format("{0}", temp);
      waitingpointindex++;
      if (waitingpointindex>=6) {
        waitingpointindex = 0;
      }
      waitingtime = Time.time + 0.5f;
    }
  }

  public void SetSlider(int value) {
    if (null == Slider_Loading || null == lab_Percentage) {
      return;
    }
    else if(value>100) {
      return;
    }

    Slider_Loading.value = value * 0.01f;
    lab_Percentage.text = string.Format("{0}%", value);
  }

  public void SetWaitingroot(bool _active) {
    waitingroot.SetActive(_active);
  }

  public void SetPrompt(string prompt) {
    lblprompt.text = string.Format("提示: {0}", prompt);
  }
  protected override void BeforeOnDestroy() {
    base.BeforeOnDestroy();
  }

  //激活窗口会调用此方法
  protected override void OnOpen() {

  }

}
