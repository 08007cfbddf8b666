/*
 * Shows one entry of the exchange shop and opens the purchase prompt for it. One of the two Init
 * overloads copies a GoldShopData or GoldShopData_IOS row into the public fields and chooses which
 * price object to show. For rows with a bonus, it also shows the bonus badge, but only while the
 * matching first-charge bit is still clear. BuyClick, wired in Start, hands the stored id to the
 * prompt box and opens its window, so Init must run before a click.
 */
using UnityEngine;
using DG.Tweening;


public class GoldShopItem :MonoBehaviour
{
    [SerializeField]
    private UISprite Sp_GoldItem;
    [SerializeField]
    private GameObject item_Gold;
    [SerializeField]
    private GameObject item_diamond;
    [SerializeField]
    private UILabel Lb_convertNum;
    [SerializeField]
    private UILabel Lb_needNum;
    [SerializeField]
    private UILabel Lb_giveNum;
    [SerializeField]
    private GameObject Btn_Buy;
    [SerializeField]
    private GameObject GiveObj;
    /// <summary>
    /// These are copied from the row in Init; the id is the only one of them that BuyClick passes
    /// on.
    /// </summary>
    [HideInInspector]
    public int id;
    [HideInInspector]
    public int convertNum;
    [HideInInspector]
    public int needNum;
    [HideInInspector]
    public int giveNum;
    private void Awake()
    {
        // The bonus badge starts hidden and is turned on only by Init, and only for rows with
        // giveNum above 0.
        GiveObj.SetActive(false);
    }
    private void Start()
    {
        UIEventListener.Get(Btn_Buy.gameObject).onClick = new UIEventListener.VoidDelegate(BuyClick);
    }
    /// <summary>
    /// 初始化道具兑换商城
    /// </summary>
    /// <param name="_GoldShopData">道具数据</param>
    public void Init(GoldShopData _GoldShopData)
    {
        id = _GoldShopData.id;
        convertNum = _GoldShopData.convertNum;
        needNum = _GoldShopData.needNum;
        giveNum = _GoldShopData.giveNum;
        // ItemType 0 shows the diamond object and hides the gold one; any other type does the
        // opposite. The icon and both number labels are filled the same way in either case.
        if (_GoldShopData.ItemType == 0)
        {
            Sp_GoldItem.spriteName = _GoldShopData.icon;
            item_Gold.gameObject.SetActive(false);
            item_diamond.gameObject.SetActive(true);
            Lb_convertNum.text = convertNum.ToString();
            Lb_needNum.text = needNum.ToString();
        }
        else
        {
            Sp_GoldItem.spriteName = _GoldShopData.icon;
            item_Gold.gameObject.SetActive(true);
            item_diamond.gameObject.SetActive(false);
            Lb_convertNum.text = convertNum.ToString();
            Lb_needNum.text = needNum.ToString();
        }
        if(_GoldShopData.giveNum>0)
        {
            // Ids 8 to 12 map to their own first-charge flag; id 7 and any id not listed keep
            // Charge0.
            eFirstChargeState FCstate = eFirstChargeState.Charge0;
            switch (id)
            {
                case 7:
                    FCstate = eFirstChargeState.Charge0;
                    break;
                case 8:
                    FCstate = eFirstChargeState.Charge8;
                    break;
                case 9:
                    FCstate = eFirstChargeState.Charge9;
                    break;
                case 10:
                    FCstate = eFirstChargeState.Charge10;
                    break;
                case 11:
                    FCstate = eFirstChargeState.Charge11;
                    break;
                case 12:
                    FCstate = eFirstChargeState.Charge12;
                    break;
            }

            // The flag is tested as a bit of the shop controller's firstchargestate: a clear bit
            // shows the bonus badge and a set bit hides it. For id 9, the badge shows only while
            // the Charge9 bit is 0.
            if ((UISingleton<GoldShopCtrl>.Instance.firstchargestate & (int)FCstate) == 0)
            {
                 GiveObj.SetActive(true);
            }
            else
            {
                 GiveObj.SetActive(false);
            }
            // The bonus label is written even when the badge is hidden; rows with giveNum 0 leave
            // both the badge and the label untouched.
            Lb_giveNum.text = "再赠" + giveNum + "钻";
        }
    }
    /// <summary>
    /// Same steps as the other overload, for the GoldShopData_IOS row type; only the bonus label
    /// text differs.
    /// </summary>
    public void Init(GoldShopData_IOS _GoldShopData)
    {
        
        id = _GoldShopData.id;
        convertNum = _GoldShopData.convertNum;
        needNum = _GoldShopData.needNum;
        giveNum = _GoldShopData.giveNum;
        if (_GoldShopData.ItemType == 0)
        {
            Sp_GoldItem.spriteName = _GoldShopData.icon;
            item_Gold.gameObject.SetActive(false);
            item_diamond.gameObject.SetActive(true);
            Lb_convertNum.text = convertNum.ToString();
            Lb_needNum.text = needNum.ToString();
        }
        else
        {
            Sp_GoldItem.spriteName = _GoldShopData.icon;
            item_Gold.gameObject.SetActive(true);
            item_diamond.gameObject.SetActive(false);
            Lb_convertNum.text = convertNum.ToString();
            Lb_needNum.text = needNum.ToString();
        }
        if (_GoldShopData.giveNum > 0)
        {
            eFirstChargeState FCstate = eFirstChargeState.Charge0;
            switch (id)
            {
                case 7:
                    FCstate = eFirstChargeState.Charge0;
                    break;
                case 8:
                    FCstate = eFirstChargeState.Charge8;
                    break;
                case 9:
                    FCstate = eFirstChargeState.Charge9;
                    break;
                case 10:
                    FCstate = eFirstChargeState.Charge10;
                    break;
                case 11:
                    FCstate = eFirstChargeState.Charge11;
                    break;
                case 12:
                    FCstate = eFirstChargeState.Charge12;
                    break;
            }

            if ((UISingleton<GoldShopCtrl>.Instance.firstchargestate & (int)FCstate) == 0)
            {
                GiveObj.SetActive(true);
            }
            else
            {
                GiveObj.SetActive(false);
            }
            Lb_giveNum.text = "赠" + giveNum ;
        }


    }
    /// <summary>
    /// 购买点击
    /// </summary>
    /// <param name="go"></param>
    private void BuyClick(GameObject go)
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK);
        // The prompt box receives the value 3 and this entry's id before its window opens, so it
        // knows which entry is being bought.
        UISingleton<PromptboxCtrl>.Instance.SetData(3, id);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
    }
}
