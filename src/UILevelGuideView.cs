/*
 * Runs a three-page guide window whose page strip and page indicator glide toward target
 * positions. Button clicks become named dispatcher events. OnClickLeft and OnClickRight move one
 * shared index over two parallel position tables, and OnUpdate eases both objects toward the
 * chosen positions every frame. SetUI fills the page textures for single or team mode. OnCheck
 * toggles a checkmark and passes the new state to LevelGuideCtrl.
 */
using UnityEngine;
using System;
public class UILevelGuideView : UIWindowViewBase {
  [SerializeField]
  private GameObject closebtn;
  [SerializeField]
  private GameObject turningLeftbtn;
  [SerializeField]
  private GameObject turningRightbtn;

  [SerializeField]
  private GameObject tagetpage;

  [SerializeField]
  private GameObject pageturning;

  [SerializeField]
  private GameObject confirmbtn;

  [SerializeField]
  private GameObject checkbtn;

  [SerializeField]
  private GameObject checkedobj;

  [SerializeField]
  private Texture[] guideTexturesSingle;

  [SerializeField]
  private Texture[] guideTexturesTeam;

  [SerializeField]
  private UITexture[] targettextures;


  /// <summary>
  /// Current page, clamped to 0..2 so it always indexes both pointpos_x and pagepos_x.
  /// </summary>
  int index = 0;

  /// <summary>
  /// Indicator x per page. It must hold at least three entries to match pagepos_x, since index can
  /// reach 2.
  /// </summary>
  private float[] pointpos_x = new float[] { -40, 0, 40 };

  private Vector3 targetpoint=new Vector3(0,-240,0);

  /// <summary>
  /// Earliest time at which the next left or right turn is accepted.
  /// </summary>
  private float _lefttime = 0f;
  private float _righttime = 0f;

  /// <summary>
  /// Page-strip x per page; each step moves 1136 units left, so page 2 sits at -2272.
  /// </summary>
  private float[] pagepos_x = new float[] { 0, -1136,-2272};

  private Vector3 targetpage=new Vector3(0,42,0);

  private Vector3 velpage = Vector3.zero;
  private Vector3 velcheck = Vector3.zero;

  #region Function

  protected override void OnOpen() {
  }

  protected override void OnStart() {
    base.OnStart();

    targetpoint.x = pointpos_x[0];
    // Both targets start at page 0, so the first frames of OnUpdate settle on the first page.
    targetpage.x = pagepos_x[0];
    UISystemGuidanceMgr.Instance.SetTranslucenceshade();
  }

  //重载此方法设置控件回调
  protected override void OnGetBtnClick(GameObject go) {
    base.OnGetBtnClick(go);

    if (turningLeftbtn != null) {
      if (go.name.Equals(turningLeftbtn.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UILevelGuideView_turningLeftbtn");
        return;
      }
    }

    if (turningRightbtn != null) {
      if (go.name.Equals(turningRightbtn.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UILevelGuideView_turningRightbtn");
        return;
      }
    }

    if (confirmbtn != null) {
      if (go.name.Equals(confirmbtn.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UILevelGuideView_confirmbtn");
        return;
      }
    }

    if (checkbtn != null) {
      if (go.name.Equals(checkbtn.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UILevelGuideView_checkbtn");
        return;
      }
    }

    if (closebtn != null) {
      if (go.name.Equals(closebtn.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UILevelGuideView_closebtn");
      }
    }
  }

  /// <summary>
  /// Textures are copied pairwise by index. Sources beyond targettextures' length are dropped, and
  /// targets beyond the source array keep their current texture.
  /// </summary>
  public void SetUI(bool teammodel) {
    if (teammodel) {
      for (int i = 0; i < guideTexturesTeam.Length; i++) {
        if (i < targettextures.Length) {
          targettextures[i].mainTexture = guideTexturesTeam[i];
        }
      }
    } else {
      for (int i = 0; i < guideTexturesSingle.Length; i++) {
        if (i < targettextures.Length) {
          targettextures[i].mainTexture = guideTexturesSingle[i];
        }
      }
    }

  }

  protected override void OnUpdate() {
    base.OnUpdate();
    // SmoothDamp's smooth time scales with frame time: at 60 fps it is about 0.016 × 4 ≈ 0.064 s,
    // so the slide finishes faster at higher frame rates.
    pageturning.transform.localPosition = Vector3.SmoothDamp(pageturning.transform.localPosition, targetpage, ref velpage, Time.deltaTime * 4f);
    tagetpage.transform.localPosition = Vector3.SmoothDamp(tagetpage.transform.localPosition, targetpoint, ref velcheck, Time.deltaTime * 4f);

  }

  public void OnClickLeft()
  {
    if (Time.time < _lefttime) {
      return;
    }

    // Clicks within 0.4 s of the last accepted left click are ignored; the right button has its
    // own timer.
    _lefttime = Time.time + 0.4f;

    index--;
    // The index is clamped at the first page, so a left click on page 0 targets page 0 again.
    if (index <= 0) {
      index = 0;
    }
    targetpoint.x = pointpos_x[index];
    targetpage.x = pagepos_x[index];
  }

  public void OnClickRight()
  {
    if (Time.time < _righttime) {
      return;
    }

    _righttime = Time.time + 0.4f;

    index++;
    if (index>=2) {
      index = 2;
    }

    targetpoint.x = pointpos_x[index];
    targetpage.x = pagepos_x[index];

  }

  public void OnCheck()
  {
    // The toggle reads activity in the hierarchy, so while a parent is hidden the mark counts as
    // unchecked and the next call turns it on.
    if (checkedobj.activeInHierarchy) {
      checkedobj.SetActive(false);
      UISingleton<LevelGuideCtrl>.Instance.SetCheck(false);
    }else {
      checkedobj.SetActive(true);
      UISingleton<LevelGuideCtrl>.Instance.SetCheck(true);
    }
  }



  protected override void BeforeOnDestroy() {
    base.BeforeOnDestroy();
    UISingleton<LevelGuideCtrl>.Instance.BeforeOnDestroy();
  }



  #endregion

}
