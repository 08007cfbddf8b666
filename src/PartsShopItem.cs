/*
 * Drives one row of the parts shop list, which shows either a part the player owns or a part on
 * sale. Init looks up the FittingData table row for a stMyFitting record and fills one of two
 * panels. For owned parts it picks which equip or unload button to show by the part's car and
 * type; for shop parts it shows duration, price and a buy button. The click handlers read the
 * stored records, so Init must run before any click. Try-on state is shared with PartsShopCtrl
 * through its TryOnDic and ResetTryOn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PartsShopItem : MonoBehaviour
{
    [SerializeField]
    UISprite sp_icon;
    [SerializeField]
    UISprite sp_priceicon;
    [SerializeField]
    UILabel lb_itemname;
    [SerializeField]
    UILabel lb_metime;
    [SerializeField]
    UILabel lb_attribute;
    [SerializeField]
    UILabel lb_time;
    [SerializeField]
    UILabel lb_Power;
    [SerializeField]
    UILabel lb_price;
    [SerializeField]
    GameObject me;
    [SerializeField]
    GameObject nome;
    [SerializeField]
    GameObject Btn_iconObj;
    [SerializeField]
    public GameObject Btn_unequipment;
    [SerializeField]
    GameObject Btn_nounequipment;
    [SerializeField]
    GameObject Btn_equipment;
    [SerializeField]
    public GameObject Btn_buy;
    [SerializeField]
    GameObject Btn_unbuy;
    [SerializeField]
    GameObject Btn_Unload;
    [SerializeField]
    GameObject discountIcon;
    [SerializeField]
    GameObject lineation;
    [SerializeField]
    UILabel lbldiscount;
    [SerializeField]
    GameObject lb_buy_h;

    [SerializeField]
    Animation tryon;

    /// <summary>
    /// Never read in this file; Init stores its flag in m_isme.
    /// </summary>
    bool isme;
    /// <summary>
    /// The owned record passed to Init: carid is the car it sits on (0 means none) and id is the
    /// key into the FittingData table.
    /// </summary>
    stMyFitting m_stMyFitting;
    FittingData m_fittingData;
    bool m_isme;
    /// <summary>
    /// Time.time before which another icon tap is ignored.
    /// </summary>
    float _HeadOnClicktime;
    /// <summary>
    /// One cooldown shared by the unload and load buttons, so a tap on either blocks both for one
    /// second.
    /// </summary>
    float _UnloadClicktime;

    /// <summary>
    /// Turns the buy button's collider on or off without hiding the button, so it stays visible but
    /// can't be clicked; this does nothing if it has no BoxCollider.
    /// </summary>
    public void SetBtnBuyBoxCollider(bool benabled)
    {
        if (Btn_buy.GetComponent<BoxCollider>() != null)
        {
          Btn_buy.GetComponent<BoxCollider>().enabled = benabled;
        }
    }

    /// <summary>
    /// NGUI click handlers go on in Awake. Btn_equipment gets no handler here, so it is only shown
    /// or hidden.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(Btn_iconObj).onClick = HeadOnClick;
        UIEventListener.Get(Btn_buy).onClick = BuyOnClick;
        UIEventListener.Get(Btn_unequipment).onClick = UnequipmentOnClick;
        UIEventListener.Get(Btn_nounequipment).onClick = NounequipmentOnClick;
        UIEventListener.Get(Btn_Unload).onClick = UnloadClick;
        // Loop mode keeps the try-on animation playing until StopTryOn or Init stops it.
        tryon.wrapMode = WrapMode.Loop;
    }

    /// <summary>
    /// Has no effect on items that were set up as owned parts.
    /// </summary>
    public void StopTryOn()
    {
        if (!m_isme)
        {
            tryon.gameObject.SetActive(false);
            tryon.Stop();
        }
    }

    /// <summary>
    /// Lets one tap through per second: a tap at 10.0 sets the cooldown to 11.0, and taps before
    /// 11.0 return early.
    /// </summary>
    void HeadOnClick(GameObject go)
    {
        if (Time.time < _HeadOnClicktime)
        {
            return;
        }

        _HeadOnClicktime = Time.time + 1.0f;

        UISystemGuidanceMgr.Instance.OnSpecialHandling();
        // PartsShopCtrl gets the part id and this row, so it can switch try-on to this part.
        UISingleton<PartsShopCtrl>.Instance.ResetTryOn(m_fittingData.id, this);
        tryon.gameObject.SetActive(true);
        tryon.Play();
    }

    void NounequipmentOnClick(GameObject go)
    {
        UISingleton<MessageCtrl>.Instance.Show(44);
    }

    void UnloadClick(GameObject go)
    {
        if (Time.time < _UnloadClicktime)
        {
            return;
        }

        _UnloadClicktime = Time.time + 1.0f;

        // Asks the server to take this fitting off the car recorded in its carid.
        ZalviTix.NetRequest.Send_Unload_Car_Fitting(m_stMyFitting.carid, m_stMyFitting.id);
    }

    void UnequipmentOnClick(GameObject go)
    {
        if (Time.time < _UnloadClicktime)
        {
            return;
        }

        _UnloadClicktime = Time.time + 1.0f;

        // Puts the fitting on the car now chosen in the shop, not on the car in
        // m_stMyFitting.carid.
        ZalviTix.NetRequest.Send_Load_Car_Fitting(UISingleton<PartsShopCtrl>.Instance.currstMyCar.carid, m_stMyFitting.id);
    }

    /// <summary>
    /// token 0 means the price is paid in gold; any other value means diamonds. Each branch checks
    /// the discounted price against the player's balance. If it is short, a prompt is opened with
    /// code 1 (gold) or 0 (diamonds). If not, prompt code 6 is opened with the part id. The
    /// purchase itself is not sent from here.
    /// </summary>
    void BuyOnClick(GameObject go)
    {
        if (m_fittingData.token == 0)
        {
            var price = m_fittingData.price;

            if (m_fittingData.discount != 100)
            {
                // discount is a percentage and 100 means full price. The cast drops the fraction:
                // price 299 at discount 85 gives 254.15, which becomes 254.
                price = (int)(m_fittingData.price * m_fittingData.discount / 100f);
            }

            if (CoreGame.Instance.ClientPlayerInstance.gold < price)    //金币不足
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(1);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
            else
            {
                UmengAnalytics.Setbuyfashion("金币", m_fittingData.name, 1, m_fittingData.price);
                UISingleton<PromptboxCtrl>.Instance.SetData(6, m_fittingData.id);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
        }
        else
        {
            var price = m_fittingData.price;

            if (m_fittingData.discount != 100)
            {
                price = (int)(m_fittingData.price * m_fittingData.discount / 100f);
            }

            if (CoreGame.Instance.ClientPlayerInstance.diamond < price)//钻石不足
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(0);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
            else
            {
                UmengAnalytics.Setbuyfashion("钻石", m_fittingData.name, 1, m_fittingData.price);
                UISingleton<PromptboxCtrl>.Instance.SetData(6, m_fittingData.id);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
        }
    }

    /// <summary>
    /// Returns right away on a null record, leaving the row as it was. fit comes from the table
    /// without a null check.
    /// </summary>
    public void Init(stMyFitting _stMyFitting, bool isme)
    {
        if (_stMyFitting == null) { return; }
        m_isme = isme;
        m_stMyFitting = _stMyFitting;
        FittingData fit = SingletonTable<FittingDataManager>.Instance.GetItem(_stMyFitting.id);
        m_fittingData = fit;
        lb_itemname.text = fit.name;
        sp_icon.spriteName = fit.icon;
        // If a try-on entry already holds this part id, the animation restarts when rows are
        // rebuilt.
        if (!istryon(_stMyFitting.id))
        {
            tryon.gameObject.SetActive(false);
            tryon.Stop();
        }
        else
        {
            tryon.gameObject.SetActive(true);
            tryon.Play();
        }

        if (fit.token == 0)
        {
            sp_priceicon.spriteName = "jinbi01";
        }
        else
        {
            sp_priceicon.spriteName = "zhuangshi01";
        }

        if (isme)
        {
            me.SetActive(true);
            nome.SetActive(false);

            lb_metime.text = GetTime(_stMyFitting.deadline);

            lb_Power.text = fit.attrdscr;

            // A fitting on no car shows Btn_unequipment, whose handler sends the load request.
            if (_stMyFitting.carid == 0)
            {
                //未装备
                Btn_nounequipment.SetActive(false);
                Btn_unequipment.SetActive(true);
                Btn_equipment.SetActive(false);
                Btn_Unload.SetActive(false);
            }
            else if (_stMyFitting.carid == UISingleton<PartsShopCtrl>.Instance.currstMyCar.carid)
            {
               

                // For type 1 parts on the current car, the row shows Btn_nounequipment, which only
                // opens message 44. Other types on that car get the unload button.
                if (fit.type == 1)
                {
                    Btn_Unload.SetActive(false);
                    Btn_unequipment.SetActive(false);
                    Btn_equipment.SetActive(false);
                    Btn_nounequipment.SetActive(true);
                }
                else
                {
                    Btn_Unload.SetActive(true);
                    Btn_unequipment.SetActive(false);
                    Btn_equipment.SetActive(false);
                    Btn_nounequipment.SetActive(false);
                }
            }
            else if (_stMyFitting.carid != 0)
            {
                if (fit.type == 1)
                {
                    Btn_unequipment.SetActive(false);
                    Btn_Unload.SetActive(false);
                    Btn_equipment.SetActive(true);
                    Btn_nounequipment.SetActive(false);
                }
                else
                {
                    Btn_unequipment.SetActive(false);
                    Btn_Unload.SetActive(false);
                    Btn_equipment.SetActive(true);
                    Btn_nounequipment.SetActive(false);
                }
               
            }
            else
            {
                Btn_Unload.SetActive(false);
                Btn_unequipment.SetActive(true);
                Btn_equipment.SetActive(false);
                Btn_nounequipment.SetActive(false);
            }
        }
        else
        {
            me.SetActive(false);
            nome.SetActive(true);
            // day 0 is shown as permanent, wrapped in an NGUI colour tag; any other value is shown
            // as a day count.
            if (fit.day == 0)
            {
                lb_time.text = "[04D038FF]"+"永久"+"[-]";
            }
            else
            {
                lb_time.text = fit.day + "天";
            }

            
            lb_attribute.text = fit.attrdscr;
            // Always the list price; SetDiscount shows the reduced price next to it.
            lb_price.text = fit.price.ToString();
            // An owned part shows Btn_unbuy instead of Btn_buy.
            if (isbuy(fit))
            {
                Btn_unbuy.SetActive(true);
                Btn_buy.SetActive(false);
            }
            else
            {
                Btn_unbuy.SetActive(false);
                Btn_buy.SetActive(true);
            }
        }

        // Runs for both panels, so discount markers follow the table row whether or not the part
        // is owned.
        SetDiscount(fit);
    }


    /// <summary>
    /// 转换时间格式
    /// </summary>
    /// <param name="second"></param>
    /// <returns></returns>
    string GetTime(int second)
    {
        // Zero or negative deadlines read as permanent. Under one day the text shows whole hours,
        // rounded down: 7200 gives 2 hours and 3000 gives 0. From 86400 up it shows whole days, so
        // 90000 gives 1.
        string str = string.Empty;
        if (second <= 0)
        {
            str = "[04D038FF]" + "永久" + "[-]";
        }
        else if (second > 0 && second < 60 * 60 * 24)
        {
            str = "[FF0005FF]"+((second / 60 / 60).ToString() + "小时") + "[-]";
        }
        else if (second >= 60 * 60 * 24)
        {
            str = "[FF0005FF]"+((second / 60 / 60 / 24).ToString() + "天") + "[-]";
        }
        return str;
    }

    public bool isbuy(FittingData _fittingData)
    {
        // PartsShopCtrl keeps the owned fittings in a separate dictionary for each part type.
        // fit.type is cast to PartsType to pick one, and a null dictionary counts as not owned.
        Dictionary<int, stMyFitting> _dicMyFitting = UISingleton<PartsShopCtrl>.Instance.GetMyFitting((PartsType)_fittingData.type);
        if (_dicMyFitting == null) { return false; }
        var _lst = _dicMyFitting.Values.ToList();
        for (int i = 0; i < _lst.Count; i++)
        {
            if (_fittingData.id == _lst[i].id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A linear search of the try-on values for this id; an empty dictionary returns false.
    /// </summary>
    public bool istryon(int resid)
    {
        var _lst = UISingleton<PartsShopCtrl>.Instance.TryOnDic.Values.ToList();
        if (_lst == null || _lst.Count == 0) { return false; }
        for (int i = 0; i < _lst.Count; i++)
        {
            if (resid == _lst[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 设置折扣
    /// </summary>
    /// <param name="_fittingData"></param>
    public void SetDiscount(FittingData _fittingData)
    {
        // discountIcon and the strike line show only for discounted parts; lb_buy_h shows only at
        // full price. Price 300 at discount 80 shows 240.
        discountIcon.SetActive(_fittingData.discount != 100);
        lineation.SetActive(_fittingData.discount != 100);
        lb_buy_h.SetActive(_fittingData.discount == 100);

        if (_fittingData.discount != 100)
        {
            var price = (int)(_fittingData.price * _fittingData.discount / 100f);
            lbldiscount.text = string.Format("{0}", price);
        }
        else
        {
            lbldiscount.text = string.Empty;
        }
    }
}
