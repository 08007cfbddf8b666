/*
 * Drives a batch-purchase dialog for one material. Init stores the material, picks the currency
 * suffix and resets the quantity to 1. The plus and minus buttons change the quantity, and holding
 * them repeats the step from Update with a shrinking delay. Confirm parses the typed quantity,
 * checks it against the player's gold or diamonds and sends a buy request. Every path that changes
 * buyNum calls SetUI afterwards, which mirrors it into the input field and the price label. SetUI
 * and confirm read the MaterialData that Init stores.
 */
using UnityEngine;

public class MaterialBatchBuyItem : MonoBehaviour 
{
    [SerializeField]
    GameObject ConfirmBtn;
    [SerializeField]
    GameObject CancelBtn;
    [SerializeField]
    GameObject PlusBtn;
    [SerializeField]
    GameObject MinusBtn;
    [SerializeField]
    GameObject ExitBtn;
    [SerializeField]
    UIInput InputBuyNum;
    [SerializeField]
    UILabel lblPrice;
    [SerializeField]
    UILabel lblGold;
    [SerializeField]
    UILabel lblGem;
    [SerializeField]
    UILabel lblName;

    /// <summary>
    /// Currency suffix appended to the price; Init copies it from the gold or gem label's text,
    /// depending on the material's token.
    /// </summary>
    string TokeName;
    private int buyNum = 1;
    private MaterialData m_MaterialData;

    /// <summary>
    /// Delay in seconds before the next auto-repeat step while plus or minus is held; it starts at
    /// 0.6 and each step lowers it by 0.1 toward a floor of 0.1.
    /// </summary>
    float _NumTime = 0.6f;
    bool bPressMinus = false;
    /// <summary>
    /// Time.time after which the next held-button step may fire.
    /// </summary>
    float _BuyNumTime;
    bool bPressPlus = false;
	void Start () 
    {
        UISingleton<CarsShopCtrl>.Instance.SetSystemGuideBtn(PlusBtn, ConfirmBtn);
        UIEventListener.Get(ConfirmBtn).onClick = OnConfirmBtn;
        UIEventListener.Get(CancelBtn).onClick = OnCancelBtn;
        UIEventListener.Get(ExitBtn).onClick = OnCancelBtn;
        // Only plus and minus use onPress, so they repeat while held; confirm, cancel and exit
        // react to clicks, and exit shares the cancel handler.
        UIEventListener.Get(PlusBtn).onPress = OnPressPlusBtn;
        UIEventListener.Get(MinusBtn).onPress = OnPressMinusBtn;
	}

    void Update() 
    {
        // Held-minus repeat fires once Time.time passes _BuyNumTime. The following delays shrink
        // 0.5, 0.4, 0.3, 0.2, then stay near 0.1 seconds, so a long hold speeds up.
        if (bPressMinus == true && Time.time > this._BuyNumTime)
        {
            // The quantity floor is 1; at the floor, SetUI still runs and the timer still
            // advances.
            if (this.buyNum > 1)
            {
                buyNum--;
            }
            SetUI();
            if (this._NumTime > 0.1f)
            {
                this._NumTime -= 0.1f;
            }
            else
            {
                this._NumTime = 0.1f;
            }
            this._BuyNumTime = Time.time + this._NumTime;
        }
        // Held-plus repeat mirrors the minus branch with a ceiling of 999 and uses the same
        // _NumTime and _BuyNumTime.
        if (bPressPlus == true && Time.time > this._BuyNumTime)
        {
            if (this.buyNum < 999)
            {
                buyNum++;
            }
            SetUI();
            if (this._NumTime > 0.1f)
            {
                this._NumTime -= 0.1f;
            }
            else
            {
                this._NumTime = 0.1f;
            }
            this._BuyNumTime = Time.time + this._NumTime;
        }
    }

    void OnPressMinusBtn(GameObject go, bool state)
    {
        // Each press or release resets the delay to 0.6, so a new hold starts slow again; state
        // true starts repeating in Update and false stops it.
        this._NumTime = 0.6f;
        this.bPressMinus = state;
    }

    void OnPressPlusBtn(GameObject go, bool state)
    {
        this._NumTime = 0.6f;
        this.bPressPlus = state;
    }

    /// <summary>
    /// Single-step decrement with the same floor of 1 as the held path.
    /// </summary>
    void OnMinusBtn(GameObject go)
    {
        if (this.buyNum > 1)
        {
            buyNum--;
        }
        SetUI();
    }

    void OnPlusBtn(GameObject go)
    {
        if (this.buyNum < 999)
        {
            buyNum++;
        }
        SetUI();
    }

    /// <summary>
    /// Cancel and exit only hide the dialog; buyNum and the material stay until the next Init.
    /// </summary>
    void OnCancelBtn(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    void OnConfirmBtn(GameObject go)
    {
        // The text field is parsed into reqNum, which is the count the request sends; a
        // non-numeric entry shows message 47 and keeps the dialog open.
        int reqNum = buyNum;
        if (!int.TryParse(InputBuyNum.value, out reqNum))
        {
            UISingleton<MessageCtrl>.Instance.Show(47);
            return;
        }
        // buyNum must lie within 1..999; otherwise message 1019 is shown and nothing is sent.
        if (buyNum < 1 || buyNum > 999)
        {
            UISingleton<MessageCtrl>.Instance.Show(1019);
            return;
        }
        // Token 0 pays in gold and any other token in diamonds, the same split Init uses for the
        // suffix. The cost is price × buyNum, e.g. price 20 and 5 units needs 100; when short, a
        // prompt box opens with SetData(1, 0) instead of a send.
        if (m_MaterialData.token == 0)
        {
            if (CoreGame.Instance.ClientPlayerInstance.gold < m_MaterialData.price * buyNum)
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(1, 0);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
            else
            {
                ZalviTix.NetRequest.Send_Buy_Material(0, m_MaterialData.id, reqNum);
            }
        }
        else
        {
            // Diamond shortage uses SetData(0, 0); only a diamond purchase also reports the name,
            // count and price × reqNum to ReYunAnalytics.
            if (CoreGame.Instance.ClientPlayerInstance.diamond < m_MaterialData.price * buyNum)
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(0, 0);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
            else
            {
                ZalviTix.NetRequest.Send_Buy_Material(0, m_MaterialData.id, reqNum);
                ReYunAnalytics.Game_SetEconomy(m_MaterialData.name, reqNum, m_MaterialData.price * reqNum);
            }
        }
        // Reached after either a send or an insufficient-funds prompt, so the dialog closes in
        // both cases; only the two early returns keep it open.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the dialog and resets the quantity to 1 on every open, so an earlier quantity never
    /// carries over.
    /// </summary>
    public void Init(MaterialData data)
    {
        this.gameObject.SetActive(true);
        m_MaterialData = data;
        if (m_MaterialData.token == 0)
        {
            TokeName = lblGold.text;
        }
        else
        {
            TokeName = lblGem.text;
        }
        lblName.text = data.name;
        buyNum = 1;
        SetUI();
    }

    /// <summary>
    /// Applies a typed quantity only if it parses, and SetUI then rewrites the field, e.g. "007"
    /// becomes "7". Numbers outside 1..999 are kept here and only rejected on confirm.
    /// </summary>
    public void OnInputChange()
    {
        int num = 0;
        if (int.TryParse(InputBuyNum.value, out num))
        {
            buyNum = num;
            SetUI();
        }
    }

    /// <summary>
    /// The price label is price × buyNum followed by TokeName, e.g. price 30 and buyNum 4 gives 120
    /// plus the suffix.
    /// </summary>
    void SetUI()
    {
        InputBuyNum.value = string.Format("{0}", buyNum);
        lblPrice.text = string.Format("{0}{1}", (m_MaterialData.price * buyNum), TokeName);
    }
}
