/*
 * Mail list window. OnAwake writes the validity period from the params table. Clicks on
 * Btn_Quickcollection and Btn_delete become named dispatcher events. The setters toggle the
 * empty-list label and swap Btn_Quickcollection with Btn_noQuickcollection.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIMailView : UIWindowViewBase {
  [SerializeField]
  private GameObject Btn_Quickcollection;
  [SerializeField]
  private GameObject Btn_noQuickcollection;
  [SerializeField]
  private GameObject Btn_delete;
  public List<mailItem> MailList;
  public UIScrollView MailscrollView;
  public UIWrapContent MailUIWrapContent;

  [SerializeField]
  private UILabel nomailLb;

  [SerializeField]
  private UILabel lb_effective;//有效期

  #region Function



  protected override void OnAwake() {
    base.OnAwake();
    // Params entry 20 supplies the number of days; if it is missing the label keeps its prefab
    // text.
    ParamsData _onedata = SingletonTable<ParamsDataManager>.Instance.GetItem(20);
    if (_onedata != null) {
      lb_effective.text = "有效期：" + _onedata.value + "天";
    }
  }

  //重载此方法设置控件回调
  protected override void OnGetBtnClick(GameObject go) {
    // Each branch matches by name, ignoring case. Btn_noQuickcollection has no branch here, so
    // clicking it dispatches nothing from this window.
    base.OnGetBtnClick(go);
    if (Btn_Quickcollection != null) {
      if (go.name.Equals(Btn_Quickcollection.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMailView_Btn_Quickcollection");
        return;
      }
    }
    if (Btn_delete != null) {
      if (go.name.Equals(Btn_delete.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMailView_Btn_delete");
      }
    }
  }
  public void SetnomailLb(bool b) {
    nomailLb.gameObject.SetActive(b);
  }

  public void SetQuickcollectionType(bool isboo) {
    // Exactly one of the two buttons is active afterwards; true shows Btn_Quickcollection.
    if (isboo) {
      Btn_Quickcollection.SetActive(true);
      Btn_noQuickcollection.SetActive(false);
    }
    else {
      Btn_Quickcollection.SetActive(false);
      Btn_noQuickcollection.SetActive(true);
    }
  }
  //激活窗口会调用此方法
  protected override void OnOpen() {

  }

  #endregion
}
