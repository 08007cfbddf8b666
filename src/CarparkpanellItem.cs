/*
 * Defines a plain data record for a car entry and one row of a car list. Init looks up the shop
 * entry and car attributes from tables and fills four stat sliders as base/max ratios. It then
 * shows either a purchase layout (price, currency icon, validity) or an owned layout (deploy
 * button, or in-battle marker with remaining time). The buy button checks the player's gold or
 * diamonds and opens a prompt box accordingly. The deploy button sends a go-battle request, and
 * the skill button hands the car id to the callback supplied to Init.
 */
using UnityEngine;

public class CarparkpanellItemData
{
    public int Id;
    public int have;//是否拥有 
    public int buytype;//0金币  1钻石
    public int num;//价格
    public string ItemName;
    public string Name;
    public int second;//有效期
    public int attack;
    public int hp;
    public int cartype; //出战状态
}

public class CarparkpanellItem : MonoBehaviour
{
    [SerializeField]
    private UIButton Btn_Buy;
    [SerializeField]
    private UIButton Btn_have;

    [SerializeField]
    private UISprite Sp_CarItem;
    [SerializeField]
    private UISprite SP_Btn_have;
    [SerializeField]
    private UISprite Sp_BtnSp;
    [SerializeField]
    private UILabel Lb_CarName;
    [SerializeField]
    private UILabel Lb_Price;
    [SerializeField]
    private UILabel Lb_Day;
    [SerializeField]
    private UILabel Lb_haveDay;
    [SerializeField]
    private UILabel Lb_BattleDay;

    [SerializeField]
    private GameObject Btn_Battle;
    [SerializeField]
    private GameObject btnskill;
    /// <summary>
    /// Set by Init; every click handler reads carid, and the buy handler also reads buytype and
    /// num, so Init must run before any click.
    /// </summary>
    public shopdata m_shopdata;

    [SerializeField]
    private UISlider m_Attackslider;

    [SerializeField]
    private UISlider m_Hpslider;

    [SerializeField]
    private UISlider m_Mpslider;

    [SerializeField]
    private UISlider m_Speedslider;

    ItemType m_ItemType = ItemType.Battle;

    //车技能
    public delegate void CarInfoCallback(ParamData _paramData);
    CarInfoCallback callBack;
    void Start()
    {
        UIEventListener.Get(Btn_Buy.gameObject).onClick = BuyClick;
        UIEventListener.Get(Btn_have.gameObject).onClick = Btn_haveClick;
        UIEventListener.Get(btnskill.gameObject).onClick = Btn_SkillClick;
    }

    private void Btn_SkillClick(GameObject go)
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        callBack(new ParamData(m_shopdata.carid));
    }

    void Btn_haveClick(GameObject go)
    {
        ClientLog.Instance.Log(string.Format("ID为{0}的车出战", m_shopdata.carid));
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        ZalviTix.NetRequest.Send_GoBattlecar_Msg(m_shopdata.carid);
    }

    void BuyClick(GameObject go)
    {
        ClientLog.Instance.Log(string.Format("ID为{0}的车购买", m_shopdata.carid));
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        // Any buytype other than 0 is priced in diamonds.
        if (m_shopdata.buytype == 0) //金币
        {
            // Too little gold opens the prompt box with code 1 and too few diamonds with code 0;
            // an affordable price opens it with code 2 and the car id.
            if (CoreGame.Instance.ClientPlayerInstance.gold < m_shopdata.num)
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(1, 0);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }else
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(2, m_shopdata.carid);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
        }
        else //钻石
        {
            if (CoreGame.Instance.ClientPlayerInstance.diamond < m_shopdata.num)
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(0, 0);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }else
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(2, m_shopdata.carid);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
        }
    }
    public void Init(shopdata _shopdata, CarInfoCallback _callback)
    {
        callBack = _callback;
        m_shopdata = _shopdata;
        // The shop table is keyed by the row's carid, and the shop entry's carID then selects the
        // car attribute row.
        ShopData _item = SingletonTable<ShopDataManager>.Instance.GetItem(_shopdata.carid);
        BumperCarAttribute m_CarBase = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_item.carID);
        Sp_CarItem.spriteName = _item.ResName;
        Lb_CarName.text = _item.name;
         // Each slider is base/max as a float, so baseHP 300 and maxHP 600 give 0.5; a max of 0
         // gives Infinity or NaN rather than an exception.
         m_Attackslider.value = float.Parse(m_CarBase.playerbaseHurt.ToString())  / float.Parse(m_CarBase.maxHurt.ToString());
        m_Hpslider.value = float.Parse(m_CarBase.baseHP.ToString()) / float.Parse(m_CarBase.maxHP.ToString());
        m_Mpslider.value = float.Parse(m_CarBase.baseMP.ToString()) / float.Parse(m_CarBase.maxMP.ToString());
        m_Speedslider.value = float.Parse(m_CarBase.baseVel.ToString()) / float.Parse(m_CarBase.maxVel.ToString());
        // have 0 means not owned, which shows the buy button, price and currency sprite; otherwise
        // buying is hidden and the deploy state is shown.
        if (m_shopdata.have == 0)
        {
            Btn_Buy.gameObject.SetActive(true);
            Btn_have.gameObject.SetActive(false);
            Btn_Battle.SetActive(false);
            Lb_Price.text = m_shopdata.num.ToString();
            Sp_BtnSp.gameObject.SetActive(true);
            Lb_Day.text = "时效" + GetTime(m_shopdata.second);
            if(m_shopdata.buytype == 0)
            {
                Sp_BtnSp.spriteName = "shangcheng_0_0006";
            }else
            {
                Sp_BtnSp.spriteName = "shangcheng_0_0010";
            }
        }
        else
        {
            Btn_Buy.gameObject.SetActive(false);
            // cartype 0 shows the deploy button; any other value shows the in-battle marker
            // instead.
            if (m_shopdata.cartype == 0)
            {
                Btn_Battle.SetActive(false);
                Btn_have.gameObject.SetActive(true);
                Lb_haveDay.text = "剩余" + GetTime(m_shopdata.second);
            }else
            {
                Btn_Battle.SetActive(true);
                Btn_have.gameObject.SetActive(false);
                Lb_BattleDay.text = "剩余" + GetTime(m_shopdata.second);
            }
            
        }
    }

    string GetTime(int second)
    {
        string _data = string.Empty;
        // int.MaxValue and -1 both mean no expiry; 0 and other negatives return an empty string.
        if (second == int.MaxValue || second == -1)
        {
            _data = "[00DE31FF]永久[-]";
        }
        else if (second > 0 && second < 24 * 60 * 60)
        {
            // Whole hours, truncated: 5400 s gives 1, and anything under 3600 s gives 0.
            _data = string.Format("[8CAE10FF]{0}[-]", second / 60 / 60 + "小时");
        }
        else if (second >= 24 * 60 * 60)
        {
            
            // Whole days, truncated: 200000 s gives 2.
            _data = string.Format("[8CAE10FF]{0}[-]", second / 60 / 60 / 24 + "天");
        }
        return _data;
    }
}
