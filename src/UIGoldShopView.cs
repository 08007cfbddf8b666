/*
 * Drives the gold shop window: clicks on its exit, left and right buttons become named UI
 * dispatcher events. A looping connect animation runs from PayStart until PayFinish. A recharge
 * effect hides itself once its three-second timer passes. OnUpdate is the only place the timer and
 * the spin flag are checked, so both rely on the window's update running.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class UIGoldShopView : UIWindowViewBase {
  [SerializeField]
  public GameObject Btn_Exit;
  public GameObject Btn_left;
  public GameObject Btn_right;
  [SerializeField]
  private GameObject effect_chongzhi;
  bool bchongzhi = false;
  float chongzhieffecttime;

  public List<GoldShopItem> GoldShopItemList;
  public List<GoldShopItem> DiamondShopItemList;
  public UIPanel _Panel;
  public UIScrollView _ScrollView;



  public GameObject guidegolditem;


  [SerializeField]
  private GameObject connect;

  [SerializeField]
  private Transform connectRotateObj;

  [SerializeField]
  private Animation connectAni;

  private bool bRotate=false;

  protected override void OnStart() {
    base.OnStart();
    // Looping wrap mode keeps the connect animation playing until PayFinish or BeforeOnDestroy
    // stops it.
    connectAni.wrapMode = WrapMode.Loop;
    UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIGoldShopView, this);
  }

  public void PayFinish() {
    connect.SetActive(false);
    connectAni.Stop();
  }

  public void PayStart() {
    connect.SetActive(true);
    connectAni.Play();
  }

  void OnDragObj(GameObject go, Vector2 delta) {
    Debug.Log(delta);
  }


  /// <summary>
  /// Each button's name is compared with the clicked object's name, ignoring case, and null fields
  /// are skipped. There is no early return, so every matching button dispatches.
  /// </summary>
  protected override void OnGetBtnClick(GameObject go) {
    base.OnGetBtnClick(go);
    if (Btn_Exit != null) {
      if (go.name.Equals(Btn_Exit.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIGoldShopView_Btn_Exit");
      }
    }
    if (Btn_left != null) {
      if (go.name.Equals(Btn_left.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIGoldShopView_Btn_left");
      }
    }
    if (Btn_right != null) {
      if (go.name.Equals(Btn_right.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIGoldShopView_Btn_right");
      }
    }
  }
  protected override void OnUpdate() {
    base.OnUpdate();
    if(bRotate) {
      // The object turns 240 degrees per second around Z, scaled by frame time, so a full turn
      // takes about 1.5 seconds.
      connectRotateObj.Rotate(0f, 0f, 240f * Time.deltaTime);
    }

    if(bchongzhi&&Time.time> chongzhieffecttime) {
      SetEffect_chongzhi(false);
    }
  }

  public void SetEffect_chongzhi(bool active) { 
    if(active) {
      bchongzhi = true;
      // The expiry is set three seconds from now, and another call while the effect is active
      // pushes it back. For example, calls at time 10 and 12 hide the effect after 15.
      chongzhieffecttime = Time.time + 3;
    }
    effect_chongzhi.SetActive(active);
  }

  //激活窗口会调用此方法
  protected override void OnOpen() {

  }

  protected override void BeforeOnDestroy() {
    base.BeforeOnDestroy();
    connectAni.Stop();
    bRotate = false;
  }
}
