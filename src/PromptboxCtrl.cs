/*
 * Controls a modal prompt box that either confirms a purchase or offers a way out of a
 * low-currency state. The constructor subscribes eight button events on the UI dispatcher, and
 * Dispose removes the same eight. Callers first call SetData to store the prompt type and, for
 * purchase types, the item ID, and then call OpenView. The open callback caches the view and
 * initialises it from the stored type. On confirm, Surebuy picks a network request by that type,
 * records an economy analytics event for token-priced items and closes the box, as every other
 * handler also does.
 */
using ZalviTix;

public class PromptboxCtrl : UISingleton<PromptboxCtrl>, ISystemCtrl
{
    /// <summary>
    /// Cached in GetUIWindowViewBase. Every button handler calls it without a null check, so the
    /// handlers rely on the window having been opened first.
    /// </summary>
    public UIPromptboxView m_UIPromptboxView;
    private PromptboxType m_PromptboxType;
    /// <summary>
    /// Item ID for the pending purchase. SetData overwrites it only for the five purchase types, so
    /// any other type leaves the previous value in place.
    /// </summary>
    private int buyitemID;

    public PromptboxCtrl()
    {
        // Dispose removes each registration with the same key and method group. A key added here
        // without a matching removal would stay subscribed.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPromptboxpanel_Btn_PromptboxBg", PrompboxBG);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPromptboxpanel_Btn_PromPtBoxExit", PromPtBoxExit);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPromptboxpanel_Btn_goldadvertisement", goldadvertisement);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPromptboxpanel_Btn_goldexchange", goldexchange);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPromptboxView_Btn_Surebuy", Surebuy);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPromptboxview_Btn_exit", undo);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPromptboxView_Btn_diamondadvertisement", diamondadvertisement);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPromptboxview_Btn_diamondexchange", diamondexchange);
    }

    private void PrompboxBG(object[] p)
    {
        ClientLog.Instance.Log("点击背景关闭面板");
        this.m_UIPromptboxView.CloseSecondLevelUI();
    }

    private void PromPtBoxExit(object[] p)
    {
        ClientLog.Instance.Log("点击退出按钮关闭面板");
        this.m_UIPromptboxView.CloseSecondLevelUI();
    }

    private void goldadvertisement(object[] p)
    {
        ClientLog.Instance.Log("金币不足广告");
        this.m_UIPromptboxView.CloseSecondLevelUI();
    }

    private void goldexchange(object[] p)
    {
        ClientLog.Instance.Log("金币不足购买金币");
        this.m_UIPromptboxView.CloseSecondLevelUI();
        // The gold shop state is set before the window opens so that its view sees it. This
        // handler passes 0 and diamondexchange passes 1, which is the only difference between the
        // two.
        UISingleton<GoldShopCtrl>.Instance.SetData(0);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIGoldShopView);
    }

    /// <summary>
    /// Public entry that Surebuy also uses when a shop row has ItemType 1. It sends the diamond
    /// purchase request with an empty string argument, then starts the payment display only if the
    /// gold shop view is currently open.
    /// </summary>
    public void OnRMBSureBuy(int _buyitemID)
    {
        GoldShopData_IOS iOS = SingletonTable<GoldShopDataManager_IOS>.Instance.GetItem(_buyitemID);
        NetRequest.Send_Buy_Diamond(_buyitemID, string.Empty);

        if (UISingleton<GoldShopCtrl>.Instance.m_UIGoldShopView != null)
        {
            UISingleton<GoldShopCtrl>.Instance.m_UIGoldShopView.PayStart();
        }
    }

    private void Surebuy(object[] p)
    {
        ClientLog.Instance.Log("购买确认");

        // Types without a branch here, such as DanPromote, send nothing and fall through to the
        // close at the end.
        if (m_PromptboxType == PromptboxType.Goldbutsure)
        {
            //金币,钻石购买
            GoldShopData_IOS goldShopData = SingletonTable<GoldShopDataManager_IOS>.Instance.GetItem(buyitemID);
            // ItemType 1 goes through OnRMBSureBuy; any other value sends a gold purchase with the
            // same ID.
            if (goldShopData.ItemType == 1)
            {
                OnRMBSureBuy(buyitemID);
            }
            else
            {
                NetRequest.Send_Buy_Gold(buyitemID);
            }
        }
        else if (m_PromptboxType == PromptboxType.Carbutsure)
        {
            // The request goes out before the table lookups, so a missing shop or attribute row
            // only skips analytics. The car name falls back to an empty string, and the event is
            // recorded only when tokenType is non-zero.
            NetRequest.Send_BuyCar_Msg(buyitemID);
            CarShop carShop = SingletonTable<CarShopManager>.Instance.GetItem(buyitemID);
            if (carShop != null)
            {
                BumperCarAttribute carAttirbute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(carShop.carid);
                string carName = string.Empty;
                if (carAttirbute != null)
                {
                    carName = carAttirbute.name;
                }

                if (carShop.tokenType != 0)
                {
                    ReYunAnalytics.Game_SetEconomy(carName, 1, carShop.price);
                }

            }
        }
        else if (m_PromptboxType == PromptboxType.BuyWeekCard)
        {
            NetRequest.Send_activite_weekcard();
            // The price for the event comes from WeekCardCtrl's current week card, because no item
            // ID is stored for this type.
            ReYunAnalytics.Game_SetEconomy("购买周卡", 1, UISingleton<WeekCardCtrl>.Instance.m_week_card.needgem);
        }
        else if (m_PromptboxType == PromptboxType.PartsShop)
        {
            // The fitting purchase is tied to the car currently selected in PartsShopCtrl.
            NetRequest.Send_Buy_Car_Fitting(UISingleton<PartsShopCtrl>.Instance.currstMyCar.carid, buyitemID);
            FittingData _fittingData = SingletonTable<FittingDataManager>.Instance.GetItem(buyitemID);
            if (_fittingData != null)
            {
                if (_fittingData.token != 0)
                {
                    ReYunAnalytics.Game_SetEconomy(_fittingData.name, 1, _fittingData.price);
                }
            }
        }
        else if (m_PromptboxType == PromptboxType.Material)
        {
            // Material and Component share this lookup and analytics rule and differ only in the
            // first request argument: 0 here and 1 in the Component branch.
            NetRequest.Send_Buy_Material(0, buyitemID, 1);
            MaterialData _MaterialData = SingletonTable<MaterialDataManager>.Instance.GetItem(buyitemID);
            if (_MaterialData != null)
            {
                if (_MaterialData.token != 0)
                {
                    ReYunAnalytics.Game_SetEconomy(_MaterialData.name, 1, _MaterialData.price);
                }
            }
        }
        else if (m_PromptboxType ==PromptboxType.Component)
        {
            NetRequest.Send_Buy_Material(1,buyitemID, 1);
            MaterialData _MaterialData = SingletonTable<MaterialDataManager>.Instance.GetItem(buyitemID);
            if (_MaterialData != null)
            {
                if (_MaterialData.token != 0)
                {
                    ReYunAnalytics.Game_SetEconomy(_MaterialData.name, 1, _MaterialData.price);
                }
            }
        }

        // Runs after every branch, including types that have no branch, so confirming always
        // closes the box.
        this.m_UIPromptboxView.CloseSecondLevelUI();
    }

    private void undo(object[] p)
    {
        ClientLog.Instance.Log("购买取消");
        this.m_UIPromptboxView.CloseSecondLevelUI();
    }

    private void diamondadvertisement(object[] p)
    {
        ClientLog.Instance.Log("钻石不足广告");
        this.m_UIPromptboxView.CloseSecondLevelUI();
    }

    private void diamondexchange(object[] p)
    {
        ClientLog.Instance.Log("钻石不足购买钻石");
        this.m_UIPromptboxView.CloseSecondLevelUI();
        UISingleton<GoldShopCtrl>.Instance.SetData(1);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIGoldShopView);
    }

    public override void Dispose()
    {
        base.Dispose();

        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPromptboxpanel_Btn_PromptboxBg", PrompboxBG);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPromptboxpanel_Btn_PromPtBoxExit", PromPtBoxExit);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPromptboxpanel_Btn_goldadvertisement", goldadvertisement);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPromptboxpanel_Btn_goldexchange", goldexchange);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPromptboxView_Btn_Surebuy", Surebuy);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPromptboxview_Btn_exit", undo);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPromptboxView_Btn_diamondadvertisement", diamondadvertisement);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPromptboxview_Btn_diamondexchange", diamondexchange);
    }

    #region ISystemCtrl implementation

    public void SetData(int _PromptboxType, int iParam2 = 0)
    {
        // Any int is cast to the enum as is. For example, SetData((int)PromptboxType.Carbutsure,
        // 42) sets buyitemID to 42, while a BuyWeekCard call with any iParam2 leaves buyitemID
        // unchanged.
        this.m_PromptboxType = (PromptboxType)_PromptboxType;
        if (m_PromptboxType == PromptboxType.Carbutsure || m_PromptboxType == PromptboxType.Goldbutsure || m_PromptboxType == PromptboxType.PartsShop || m_PromptboxType == PromptboxType.Material 
            || m_PromptboxType == PromptboxType.Component)
        {
            buyitemID = iParam2;
        }
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    public void GetUIWindowViewBase(UnityEngine.GameObject obj)
    {
		
        this.m_UIPromptboxView = obj.GetComponent<UIPromptboxView>();
        // Only DanPromote passes a data row, namely the season rank entry keyed by the player's
        // thisSeasonDuan, and it also clears MainMenuCtrl's IsDuanUpdate flag. Every other type
        // passes null.
        if (m_PromptboxType == PromptboxType.DanPromote)
        {
            Fractionposition fractionposition = SingletonTable<FractionpositionManager>.Instance.GetItem(CoreGame.Instance.ClientPlayerInstance.thisSeasonDuan);
            this.m_UIPromptboxView.InitType(m_PromptboxType, fractionposition);
            UISingleton<MainMenuCtrl>.Instance.IsDuanUpdate = false;
        }
		else
		{
			this.m_UIPromptboxView.InitType(m_PromptboxType, null);
		}
    }

    public void BeforeOnDestroy()
    {

    }



    #endregion
}
