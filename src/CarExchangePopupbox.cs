/*
 * Confirmation popup shared by two actions on a car: exchange, which spends gold, and sale, which
 * returns gold. SetUI records the car id, mode and amount and shows the matching description.
 * Confirm hides the popup and then sends the request, or opens a prompt box instead for an
 * exchange the player cannot afford. Before either request, SetConvertConsume reports the car's
 * component parts to analytics.
 */
using UnityEngine;


public class CarExchangePopupbox : MonoBehaviour
{
    [SerializeField] GameObject confirmbtn;
    [SerializeField] GameObject cancelbtn;
    // bConvert
    [SerializeField] GameObject ConvertDesc;
    [SerializeField] GameObject SellOutDesc;
    [SerializeField] UILabel lblSellPrice;
    [SerializeField] UILabel lblGetGold;
    int m_carId;
    /// <summary>
    /// True for exchange and false for sale; it picks both the text shown and the request sent on
    /// confirm.
    /// </summary>
    bool bConvert;
    /// <summary>
    /// Gold cost of an exchange, or gold gained from a sale; it is checked against the player's
    /// gold only in exchange mode.
    /// </summary>
    int m_GoldValue;

    void Start()
    {
        UIEventListener.Get(confirmbtn).onClick = OnConfirm;
        UIEventListener.Get(cancelbtn).onClick = OnCancel;
    }

    /// <summary>
    /// Calling this again while the popup is open only updates the stored fields and the text.
    /// </summary>
    public void SetUI(int carId, bool _bConvert, int value = 0)
    {
        m_carId = carId;
        bConvert = _bConvert;
        m_GoldValue = value;
        if (!this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
        }

        if (bConvert)
        {
            ConvertDesc.SetActive(true);
            SellOutDesc.SetActive(false);
            lblSellPrice.text = string.Format("{0}", value);

        }
        else
        {
            ConvertDesc.SetActive(false);
            SellOutDesc.SetActive(true);
            lblGetGold.text = string.Format("{0}", value);
        }
    }

    //取消按钮
    void OnCancel(GameObject go)
    {
        if (this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(false);
        }
    }

    //确定按钮
    void OnConfirm(GameObject go)
    {
        // The popup is hidden before anything else, so it closes whether the request goes out or
        // the prompt opens.
        if (this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(false);
        }
        if (bConvert)
        {
            // Gold equal to the cost is enough: 500 gold against a cost of 500 passes, while 499
            // opens the prompt.
            if (CoreGame.Instance.ClientPlayerInstance.gold < m_GoldValue)
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(1, 0);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
            else
            {
                SetConvertConsume("组件兑换");
                ZalviTix.NetRequest.Send_Convert_Car(m_carId);
            }
        }
        else
        {
            // Sales have no gold check.
            SetConvertConsume("组件出售");
            ZalviTix.NetRequest.Send_Convert_Gold(m_carId);
        }
    }

    /// <summary>
    /// Looks up the conversion row for the car; without one, nothing is reported.
    /// </summary>
    private void SetConvertConsume(string type) {
        CarConvert convert = SingletonTable<CarConvertManager>.Instance.GetItem(m_carId);
        if (convert == null) {
            return;
        }
        //赛车身体
        MaterialData body = SingletonTable<MaterialDataManager>.Instance.GetItem(convert.convertBody);
        // Builds a list of found part names, each followed by a colon; if only body and tire are
        // found it gives "Body:Tire:".
        string str = string.Empty;
        if (body != null) {
            str = body.name + ":";
            // Each found part logs its own consumption entry with the row's full convertGold
            // amount and a quantity of "1".
            UmengAnalytics.SetGoodsconsume(type, body.name, "1", "金币", convert.convertGold);
        }

        //赛车座椅
        MaterialData chair = SingletonTable<MaterialDataManager>.Instance.GetItem(convert.convertChair);
        if (chair != null)
        {
            str = str + chair.name + ":";
            UmengAnalytics.SetGoodsconsume(type, chair.name, "1", "金币", convert.convertGold);
        }

        //赛车头部
        MaterialData head = SingletonTable<MaterialDataManager>.Instance.GetItem(convert.convertHead);
        if (head != null)
        {
            str = str + head.name + ":";
            UmengAnalytics.SetGoodsconsume(type, head.name, "1", "金币", convert.convertGold);
        }

        //赛车灯
        MaterialData lamp = SingletonTable<MaterialDataManager>.Instance.GetItem(convert.convertLamp);
        if (lamp != null)
        {
            str = str + lamp.name + ":";
            UmengAnalytics.SetGoodsconsume(type, lamp.name, "1", "金币", convert.convertGold);
        }

        //赛车尾部
        MaterialData tail = SingletonTable<MaterialDataManager>.Instance.GetItem(convert.convertTail);
        if (tail != null)
        {
            str = str + tail.name + ":";
            UmengAnalytics.SetGoodsconsume(type, tail.name, "1", "金币", convert.convertGold);
        }

        //赛车轮胎
        MaterialData tire = SingletonTable<MaterialDataManager>.Instance.GetItem(convert.convertTire);
        if (tire != null) {
            str = str + tire.name + ":";
            UmengAnalytics.SetGoodsconsume(type, tire.name, "1", "金币", convert.convertGold);
        }
        // The final report pairs the name list with a fixed six-part quantity string, however many
        // parts were found.
        ReYunAnalytics.SetStrengthenPartici(type, str, "1:1:1:1:1:1");
    }
}
