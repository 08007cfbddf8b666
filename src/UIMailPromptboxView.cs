/*
 * Fills the mail prompt box from one maildata. SetType picks the mail panel or the receive-success
 * panel and writes the title and content. It then lays out reward icons in two separate pools, one
 * per grid. Pool items with no reward to show are moved under itemparent and hidden before each
 * grid is repositioned. InitIconData sets each icon's sprite and count by reward type, and button
 * clicks become named dispatcher events.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIMailPromptboxView : UIWindowViewBase
{
  [SerializeField]
  private GameObject Btn_Receive;
  [SerializeField]
  private UILabel Btn_Receivelb;
  [SerializeField]
  private GameObject Btn_confirm;
  [SerializeField]
  private GameObject Btn_Back;

  [SerializeField]
  private UILabel ReceiveLb;
  [SerializeField]
  private UILabel titlelb;
  [SerializeField]
  private UILabel contentlb;


  [SerializeField]
  private UIGrid m_grid;
  [SerializeField]
  private List<GameObject> RewardItemList;

  [SerializeField]
  private UIGrid m_receivegrid;
  [SerializeField]
  private List<GameObject> receiveRewardItemList;

  [SerializeField]
  private Transform itemparent;


  [SerializeField]
  private GameObject mail;

  [SerializeField]
  private GameObject ReceiveSuccess;

  #region Function

  //重载此方法设置控件回调
	protected override void OnGetBtnClick(GameObject go){
		base.OnGetBtnClick(go);

    if (Btn_Receive != null) {
      if (go.name.Equals(Btn_Receive.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMailPromptboxView_Btn_Receive");
        return;
      }
    }
    if (Btn_confirm != null) {
      if (go.name.Equals(Btn_confirm.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMailPromptboxView_Btn_confirm");
        return;
      }
    }
    if (Btn_Back != null) {
      if (go.name.Equals(Btn_Back.name, StringComparison.OrdinalIgnoreCase)) {
        DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMailPromptboxView_Btn_Back");
      }
    }
  }

  protected override void BeforeOnDestroy() {
		base.BeforeOnDestroy();

	}

  /// <summary>
  /// Gold and meridians use fixed sprite names. Diamond and material look up MaterialDataManager,
  /// fitting looks up FittingDataManager, and bumper car looks up BumperCarAttributeManager. When a
  /// lookup returns null or the type matches none of these, the item keeps its previous sprite and
  /// count. Each item needs a UISprite and a child named maillb holding a UILabel.
  /// </summary>
  private void InitIconData(GameObject _obj, stReward _reward) {
    if (_reward.type == (int)eMailType.eMail_Type_Gold) {
      _obj.GetComponent<UISprite>().spriteName = "4";
      _obj.transform.Find("maillb").GetComponent<UILabel>().text = _reward.itemnum.ToString(); 
    }
    else if (_reward.type == (int)eMailType.eMail_Type_Diamond) {
      MaterialData _outdata = SingletonTable<MaterialDataManager>.Instance.GetItem(_reward.itemid);
      if (_outdata != null) {
        _obj.GetComponent<UISprite>().spriteName = _outdata.icon;
        _obj.transform.Find("maillb").GetComponent<UILabel>().text = _reward.itemnum.ToString();
      }
    }
    else if (_reward.type == (int)eMailType.eMail_Type_Material) {
      MaterialData _outdata = SingletonTable<MaterialDataManager>.Instance.GetItem(_reward.itemid);
      if (_outdata != null) {
        _obj.GetComponent<UISprite>().spriteName = _outdata.icon;
        _obj.transform.Find("maillb").GetComponent<UILabel>().text = _reward.itemnum.ToString();
      }
    }//材料
    else if (_reward.type == (int)eMailType.eMail_Type_Meridians) {//经脉丹
      _obj.GetComponent<UISprite>().spriteName = "5";
      _obj.transform.Find("maillb").GetComponent<UILabel>().text = _reward.itemnum.ToString();
    }
    else if (_reward.type == (int)eMailType.eMail_Type_Fitting) {
      FittingData _outdata = SingletonTable<FittingDataManager>.Instance.GetItem(_reward.itemid);
      if (_outdata != null) {
        _obj.GetComponent<UISprite>().spriteName = _outdata.icon;
        _obj.transform.Find("maillb").GetComponent<UILabel>().text = _reward.itemnum.ToString();
      }
    }//装备
    else if (_reward.type == (int)eMailType.eMail_Type_BumperCar) {
      BumperCarAttribute _outdata = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_reward.itemid);
      if (_outdata != null) {
        _obj.GetComponent<UISprite>().spriteName = _outdata.UIItemIcon;
        _obj.transform.Find("maillb").GetComponent<UILabel>().text = _reward.itemnum.ToString();
      }
    }//战车
  }

  public void SetType(int type, maildata _maildata) {
    // Null data is logged and returns early, so the window keeps whatever it showed before.
    if (_maildata == null) {
      ClientLog.Instance.Log("_maildata is null.....................");
      return;
    }
    // Type 0 shows the receive-success panel and any other value shows the mail panel; both are
    // filled from the same data.
    if (type == 0) {
      mail.SetActive(false);
      ReceiveSuccess.SetActive(true);
    }
    else {
      mail.SetActive(true);
      ReceiveSuccess.SetActive(false);
    }
    titlelb.text = _maildata.title;
    contentlb.text = _maildata.content;
    // With no rewards the button gets its no-reward caption and every pooled item in both lists is
    // hidden. Nothing is reparented and neither grid is repositioned.
    if (_maildata.rewards == null || _maildata.rewards.Length == 0) {
      Btn_Receivelb.text = "确认";
      for (int i = 0; i < RewardItemList.Count; i++) {
        RewardItemList[i].SetActive(false);
      }
      for (int i = 0; i < receiveRewardItemList.Count; i++) {
        receiveRewardItemList[i].SetActive(false);
      }
      return;
    }
    Btn_Receivelb.text = "领取";
    // The pool is no larger than the reward list, so every item is used and rewards beyond the
    // pool are not shown. For example, 4 items and 6 rewards show rewards 0-3.
    if (RewardItemList.Count <= _maildata.rewards.Length) {
      for (int i = 0; i < RewardItemList.Count; i++) {
        RewardItemList[i].transform.parent = m_grid.transform;
        InitIconData(RewardItemList[i], _maildata.rewards[i]);
        RewardItemList[i].SetActive(true);
      }
    }
    else {
      // The pool is larger, so only the first rewards.Length items are filled. For example, 4
      // items and 2 rewards fill items 0-1 and park items 2-3.
      for (int i = 0; i < _maildata.rewards.Length; i++) {
        RewardItemList[i].transform.parent = m_grid.transform;
        InitIconData(RewardItemList[i], _maildata.rewards[i]);
        RewardItemList[i].SetActive(true);
      }
      for (int i = _maildata.rewards.Length; i < RewardItemList.Count; i++) {
        // Unused items are moved out of m_grid, so Reposition lays out only the shown rewards.
        RewardItemList[i].transform.parent = itemparent;
        RewardItemList[i].SetActive(false);
      }
    }
    m_grid.Reposition();

    // The same layout is repeated for the receive-success grid with its own pool, so both panels
    // show the same rewards.
    if (receiveRewardItemList.Count <= _maildata.rewards.Length) {
      for (int i = 0; i < receiveRewardItemList.Count; i++) {
        receiveRewardItemList[i].transform.parent = m_receivegrid.transform;
        InitIconData(receiveRewardItemList[i], _maildata.rewards[i]);
        receiveRewardItemList[i].SetActive(true);
      }
    }
    else {
      for (int i = 0; i < _maildata.rewards.Length; i++) {
        receiveRewardItemList[i].transform.parent = m_receivegrid.transform;
        InitIconData(receiveRewardItemList[i], _maildata.rewards[i]);
        receiveRewardItemList[i].SetActive(true);
      }
      for (int i = _maildata.rewards.Length; i < receiveRewardItemList.Count; i++) {
        receiveRewardItemList[i].transform.parent = itemparent;
        receiveRewardItemList[i].SetActive(false);
      }
    }
    m_receivegrid.Reposition();
  }
  //激活窗口会调用此方法
  protected override void OnOpen() {

  }

  #endregion
}
