/*
 * Fills one recharge-activity entry from a server info message. Sets2c_1yuan_info stores the
 * message and looks up the matching pack row by awardIndex + 1. It then refreshes, in order, the
 * dates and description, the reward slots, the button state and the remaining-charge labels. The
 * stored message and pack row are the state that SetBtnState and SetChargeYuan read, so both are
 * assigned before those run. A null pack row is treated as the finished case: only the
 * already-claimed button and the 30 section stay visible. The recharge button opens the gold shop
 * and the reward button sends a claim request.
 */
using System;
using UnityEngine;
using ZalviTix;

public class ActiunitaryrechargeItem : MonoBehaviour
{
    [SerializeField] private UILabel lblActivitydate;
    [SerializeField] private UILabel lblActivitycontent;
    [SerializeField] private GameObject IwantrechargeBtn;
    [SerializeField] private GameObject IwantrewardBtn;
    [SerializeField] private GameObject areadyrewardBtn;
    [SerializeField] private GameObject charge6yuan;
    [SerializeField] private GameObject charge10yuan;
    [SerializeField] private UILabel lblRecount10;
    [SerializeField] private UILabel lblupRecount10;
    [SerializeField] private GameObject charge10desc;
    [SerializeField] private GameObject charge30yuan;
    [SerializeField] private UILabel lblRecount30;
    [SerializeField] private UILabel lblupRecount30;
    [SerializeField] private GameObject charge30desc;
    [SerializeField] private UISprite[] itemicons;
    [SerializeField] private UILabel[] lblmultiples;
    [SerializeField] private UILabel[] lblnames;

    /// <summary>
    /// Last server message passed in; its chargeRmb and awardIndex drive every visibility decision
    /// below.
    /// </summary>
    private s2c_1yuan_info m_s2c_1yuan_info;
    /// <summary>
    /// Pack row for awardIndex + 1; when the lookup finds nothing it is null, which SetBtnState and
    /// SetChargeYuan both read as the finished state.
    /// </summary>
    private OneYuanPackData packdata;
    /// <summary>
    /// Init only forwards, so calling either entry point has the same effect.
    /// </summary>
    public void Init(s2c_1yuan_info _s2c_1yuan_info)
    {
        Sets2c_1yuan_info(_s2c_1yuan_info);
    }


    public void Sets2c_1yuan_info(s2c_1yuan_info _s2c_1yuan_info) {
        // The activity row is always id 1, so the dates, description and title do not depend on
        // which pack is current.
        ActivityData data = SingletonTable<ActivityDataManager>.Instance.GetItem(1);
        // Stored before SetUI because OnYuanPackData reads awardIndex from this field rather than
        // from the argument.
        m_s2c_1yuan_info = _s2c_1yuan_info;
        // awardIndex counts from 0 while pack ids start at 1, so awardIndex 0 selects pack row 1.
        packdata = SingletonTable<OneYuanPackDataManager>.Instance.GetItem(_s2c_1yuan_info.awardIndex + 1);
        SetUI(data);
        SetBtnState();
        SetChargeYuan();
    }

    private void SetBtnState() {
        if (packdata == null) {
            IwantrechargeBtn.SetActive(false);
            IwantrewardBtn.SetActive(false);
            areadyrewardBtn.SetActive(true);
        }
        else {
            //1元包充值金额小于需求金额
            if (m_s2c_1yuan_info.chargeRmb < packdata.need) {
                IwantrechargeBtn.SetActive(true);
                IwantrewardBtn.SetActive(false);
                areadyrewardBtn.SetActive(false);
                // onClick is assigned, not added to, so repeated refreshes replace the handler
                // instead of stacking calls.
                UIEventListener.Get(IwantrechargeBtn).onClick = OnIwantrecharge;
            }
            else {
                IwantrechargeBtn.SetActive(false);
                IwantrewardBtn.SetActive(true);
                areadyrewardBtn.SetActive(false);
                UIEventListener.Get(IwantrewardBtn).onClick = OnIwantreward;
            }
        }
    }

    void OnIwantrecharge(GameObject go) {
        // The shop data is set before the window is opened so it is already in place when the
        // window opens.
        UISingleton<GoldShopCtrl>.Instance.SetData(1);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIGoldShopView);
    }

    void OnIwantreward(GameObject go) {
        //提交领取单笔超值礼包
        NetRequest.Send_player_get_1yuan();
    }

    private void SetUI(ActivityData data) {
        // Begin and end are joined with four dashes exactly as stored, with no date formatting.
        lblActivitydate.text = string.Format("{0}----{1}", data.begin, data.end);
        lblActivitycontent.text = string.Format("{0}", data.dscr);
        UISingleton<ActivityCtrl>.Instance.SetActiveTitle(data.name);
        OnYuanPackData();
    }

    void OnYuanPackData() {
        // Unlike packdata, this id is capped at 3, so an awardIndex of 3 or more still shows the
        // rewards of pack 3 even when packdata is null.
        int id = m_s2c_1yuan_info.awardIndex + 1;
        if (id > 3) {
            id = 3;
        }
        OneYuanPackData data = SingletonTable<OneYuanPackDataManager>.Instance.GetItem(id);
        if (data == null) {
            return;
        }

        // give holds entries separated by ';', each "type,id,count"; entry i fills reward slot i,
        // so itemicons and lblnames need at least as many slots as there are entries.
        string[] array = data.give.Split(';');
        for (int i = 0; i < array.Length; i++)
        {
            string[] _array = array[i].Split(',');
            // Entries without exactly three fields are skipped and leave their slot as it was;
            // int.Parse throws on a non-numeric type or id.
            if (_array.Length == 3)
            {
                int tableType = int.Parse(_array[0]);
                int tableId = int.Parse(_array[1]);
                // Types 1 and 2 use a fixed label and sprite and ignore the id. Types 3 and 4 look
                // up the material table, type 5 the fitting table and type 6 the car table.
                // Unknown types or failed lookups leave the slot untouched.
                if (tableType == 2)
                {
                    // The count is printed verbatim after an "x", so a count field of "50" gives
                    // the fixed label followed by "x50".
                    lblnames[i].text = string.Format("{0}x{1}", "钻石", _array[2]);
                    itemicons[i].spriteName = "4";
                    itemicons[i].MakePixelPerfect();
                    itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
                }
                else if (tableType == 3)
                {
                    MaterialData obj = SingletonTable<MaterialDataManager>.Instance.GetItem(tableId);
                    if (obj != null)
                    {
                        lblnames[i].text = string.Format("{0}x{1}", obj.name, _array[2]);
                        itemicons[i].spriteName = obj.icon;
                        itemicons[i].MakePixelPerfect();
                        itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
                    }
                }
                else if (tableType == 4)
                {
                    MaterialData obj = SingletonTable<MaterialDataManager>.Instance.GetItem(tableId);
                    if (obj != null)
                    {
                        lblnames[i].text = string.Format("{0}x{1}", obj.name, _array[2]);
                        itemicons[i].spriteName = obj.icon;
                        itemicons[i].MakePixelPerfect();
                        itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
                    }
                }
                else if (tableType == 1)
                {
                    lblnames[i].text = string.Format("{0}x{1}", "金币", _array[2]);
                    itemicons[i].spriteName = "5";
                    itemicons[i].MakePixelPerfect();
                    itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
                }
                else if (tableType == 5)
                {
                    FittingData obj = SingletonTable<FittingDataManager>.Instance.GetItem(tableId);
                    if (obj != null)
                    {
                        lblnames[i].text = string.Format("{0}x{1}", obj.name, _array[2]);
                        itemicons[i].spriteName = obj.icon;
                        itemicons[i].MakePixelPerfect();
                        itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
                    }
                }
                else if (tableType == 6) {
                    BumperCarAttribute bumpercar = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(tableId);
                    if (bumpercar != null) {
                        // Cars show only their name with no count, and use a smaller 0.6 scale
                        // instead of 0.9.
                        lblnames[i].text = string.Format("{0}", bumpercar.name);
                        itemicons[i].spriteName = bumpercar.UIShowIcon;
                        itemicons[i].MakePixelPerfect();
                        itemicons[i].gameObject.transform.localScale = Vector3.one * 0.6f;

                    }
                }
            }
        }
    }

    void SetChargeYuan() {
        // With no current pack only the 30 section is shown, with its description hidden.
        if (packdata == null) {
            charge6yuan.SetActive(false);
            charge10yuan.SetActive(false);
            charge30yuan.SetActive(true);
            charge30desc.SetActive(false);
            // The remaining amount is clamped at zero: chargeRmb 12 gives 18, and chargeRmb 35
            // gives 0.
            int lastrecount = 30 - m_s2c_1yuan_info.chargeRmb;
            if (lastrecount <= 0) {
                lastrecount = 0;
            }
            lblRecount30.text = string.Format("{0}", lastrecount);
            lblupRecount30.text = string.Format("{0}", lastrecount);
        }
        else {
            // Exactly one of the three sections is active for pack id 1, 2 or 3; pack 1 has no
            // count labels to fill.
            charge6yuan.SetActive(packdata.id == 1);
            charge10yuan.SetActive(packdata.id == 2);
            charge30yuan.SetActive(packdata.id == 3);

            if (packdata.id == 2) {
                int lastrecount = 10 - m_s2c_1yuan_info.chargeRmb;
                if (lastrecount <= 0) {
                    lastrecount = 0;
                }
                // Once the need is met the description is hidden and lblRecount10 keeps its
                // previous text; lblupRecount10 is updated in either case.
                if (m_s2c_1yuan_info.chargeRmb >= packdata.need) {
                    charge10desc.SetActive(false);
                } else {
                    lblRecount10.text = string.Format("{0}", lastrecount);
                }
                lblupRecount10.text = string.Format("{0}", lastrecount);
            }
            else if (packdata.id == 3) {
                // Works like the pack 2 branch, but counts down from 30.
                int lastrecount = 30 - m_s2c_1yuan_info.chargeRmb;
                if (lastrecount <= 0) {
                    lastrecount = 0;
                }
                if (m_s2c_1yuan_info.chargeRmb >= packdata.need) {
                    charge30desc.SetActive(false);
                } else {
                    lblRecount30.text = string.Format("{0}", lastrecount);
                }
                lblupRecount30.text = string.Format("{0}", lastrecount);
            }
        }
    }
}
