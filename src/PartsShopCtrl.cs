/*
 * Drives the parts shop window. It holds the chosen car, the tab, the shop-or-owned mode and a
 * try-on map. Every button press, server reply and car change ends in RefreshView, which rebuilds
 * the rows and the fitted-slot icons. Rows come either from the player's stored fittings or, in
 * the shop, from on-sale fitting table rows wrapped in new stMyFitting objects that have only id
 * and type set. Destroy clears the view so that later replies only update stored data, and Dispose
 * removes the listeners the constructor added.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalviTix;

/// <summary>
/// Parts shop (UIPartsShopView): the fittings for sale (fitting rows with insale 1) or the
/// player's own ones, one fitting type a tab, for the car chosen with the arrows. Buying goes
/// through PromptboxCtrl (c2s_buy_fitting → 10059), equipping and unequipping through the rows
/// (c2s_load_fitting → 10060, c2s_unload_fitting → 10061); the owned list is 10057.
/// Fitting types: 1 character, 2 engine, 3 balloon, 4 accelerator, 5 decoration, 6 headdress.
/// </summary>
public class PartsShopCtrl : UISingleton<PartsShopCtrl>, ISystemCtrl
{
    private UIPartsShopView m_UIPartsShopView;

    /// <summary>
    /// Created fresh, with the view's car root, each time the window opens; Destroy clears it.
    /// </summary>
    public PartsShopCarModeCtrl m_PartsShopCarModeCtrl;

    /// <summary>
    /// The car the parts are for; the battle car when the window opens.
    /// </summary>
    public stMyCar currstMyCar;

    /// <summary>
    /// Fitting type → the fitting id being tried on.
    /// </summary>
    public Dictionary<int, int> TryOnDic = new Dictionary<int, int>();

    /// <summary>
    /// 0 is not a fitting type, so it can stand for the new-items tab next to types 1 to 6.
    /// </summary>
    private const int TabNew = 0;

    /// <summary>
    /// TabNew (the new fittings) or a fitting type.
    /// </summary>
    private int m_Tab = TabNew;

    /// <summary>
    /// The player's own fittings (true) or the shop (false).
    /// </summary>
    private bool m_bMe;

    /// <summary>
    /// The player's cars in the order GetAllCars returns them; ChangeCar steps through this order
    /// and gives the carousel the same index.
    /// </summary>
    private List<stMyCar> m_Cars = new List<stMyCar>();

    /// <summary>
    /// Each listener added here has a matching removal in Dispose, so a new button needs both.
    /// </summary>
    public PartsShopCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPartsShopView_Btn_meCatpark", OnMeCatpark);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPartsShopView_Btn_PartsShop", OnPartsShop);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPartsShopView_Btn_new", OnNew);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPartsShopView_Btn_Character", OnCharacter);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPartsShopView_Btn_Engine", OnEngine);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPartsShopView_Btn_Balloon", OnBalloon);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPartsShopView_Btn_Accelerate", OnAccelerate);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPartsShopView_Btn_Decorate", OnDecorate);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPartsShopView_Btn_Headdress", OnHeaddress);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPartsShopView_Btn_Refresh", OnRefresh);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPartsShopView_Btn_Left", OnLeft);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPartsShopView_Btn_Right", OnRight);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UIPartsShopView = obj.GetComponent<UIPartsShopView>();
        m_PartsShopCarModeCtrl = new PartsShopCarModeCtrl(m_UIPartsShopView.m_CarRoot);
        m_Cars = new List<stMyCar>(CoreGame.Instance.ClientPlayerInstance.GetAllCars().Values);
        // If the battle car id is not among the player's cars, the first car is used.
        currstMyCar = CoreGame.Instance.ClientPlayerInstance.GetSingleCar(CoreGame.Instance.ClientPlayerInstance.carID);
        if (currstMyCar == null && m_Cars.Count > 0)
        {
            currstMyCar = m_Cars[0];
        }
        // Every opening resets to the shop view on the new-items tab.
        m_bMe = false;
        m_Tab = TabNew;
        m_UIPartsShopView.SetBtn(m_bMe);
        RefreshView();
        // The view is first drawn from the fittings already stored, then redrawn when the 10057
        // reply arrives.
        NetRequest.Send_Get_Car_Fitting();
    }

    #region 按钮

    private void OnMeCatpark(object[] p)
    {
        m_bMe = true;
        m_UIPartsShopView.SetBtn(m_bMe);
        RefreshView();
    }

    private void OnPartsShop(object[] p)
    {
        m_bMe = false;
        m_UIPartsShopView.SetBtn(m_bMe);
        RefreshView();
    }

    /// <summary>
    /// Tabs 1 to 6 are the fitting types listed above.
    /// </summary>
    private void OnNew(object[] p) { SetTab(TabNew); }
    private void OnCharacter(object[] p) { SetTab(1); }
    private void OnEngine(object[] p) { SetTab(2); }
    private void OnBalloon(object[] p) { SetTab(3); }
    private void OnAccelerate(object[] p) { SetTab(4); }
    private void OnDecorate(object[] p) { SetTab(5); }
    private void OnHeaddress(object[] p) { SetTab(6); }

    private void SetTab(int tab)
    {
        m_Tab = tab;
        RefreshView();
    }

    /// <summary>
    /// Asks for the player's fittings again (10057 answers).
    /// </summary>
    private void OnRefresh(object[] p)
    {
        NetRequest.Send_Get_Car_Fitting();
    }

    private void OnLeft(object[] p)
    {
        ChangeCar(true);
    }

    private void OnRight(object[] p)
    {
        ChangeCar(false);
    }

    /// <summary>
    /// The carousel shows the player's cars in order; the car at its centre is the one fitted.
    /// </summary>
    private void ChangeCar(bool left)
    {
        if (m_Cars.Count == 0)
        {
            return;
        }
        // The index steps from the current car and is clamped, so the arrows stop at either end
        // instead of wrapping. If currstMyCar is not in the list, IndexOf gives -1, and both
        // arrows then land on index 0.
        int index = m_Cars.IndexOf(currstMyCar) + (left ? -1 : 1);
        index = Mathf.Clamp(index, 0, m_Cars.Count - 1);
        currstMyCar = m_Cars[index];
        m_UIPartsShopView.CarItemParent.ShowIndex(index);
        // Try-ons belong to the previous car, so they are dropped.
        TryOnDic.Clear();
        RefreshView();
    }

    #endregion

    /// <summary>
    /// The player's fittings of one type, by fitting id.
    /// </summary>
    public Dictionary<int, stMyFitting> GetMyFitting(PartsType type)
    {
        Dictionary<int, stMyFitting> dic = new Dictionary<int, stMyFitting>();
        foreach (stMyFitting fit in CoreGame.Instance.ClientPlayerInstance.GetAllFittings().Values)
        {
            // When ids repeat, the first fitting seen is kept.
            if (fit.type == (int)type && !dic.ContainsKey(fit.id))
            {
                dic.Add(fit.id, fit);
            }
        }
        return dic;
    }

    /// <summary>
    /// One fitting a type is tried on; the other rows stop their try-on mark.
    /// </summary>
    public void ResetTryOn(int id, PartsShopItem item)
    {
        FittingData fit = SingletonTable<FittingDataManager>.Instance.GetItem(id);
        if (fit == null)
        {
            return;
        }
        // This is stored even while the window is closed. Only one id is kept per type, so a new
        // try-on of the same type replaces the old one.
        TryOnDic[fit.type] = id;
        if (m_UIPartsShopView == null)
        {
            return;
        }
        PartsShopItem[] items = GetItems();
        for (int i = 0; i < items.Length; i++)
        {
            // The row that started the try-on keeps its mark.
            if (items[i] != item)
            {
                items[i].StopTryOn();
            }
        }
    }

    /// <summary>
    /// The guidance lets only its own buy button be pressed.
    /// </summary>
    public void SetBtnBuyBoxCollider(bool benabled)
    {
        if (m_UIPartsShopView == null)
        {
            return;
        }
        PartsShopItem[] items = GetItems();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetBtnBuyBoxCollider(benabled);
        }
    }

    /// <summary>
    /// The player's cars changed (11002); the chosen car is kept by id.
    /// </summary>
    public void MyCar(stMyCar[] cars)
    {
        // The list is rebuilt from the player's stored cars. The chosen car is swapped for the
        // fresh copy with the same id, and the old object is kept if that id is gone.
        m_Cars = new List<stMyCar>(CoreGame.Instance.ClientPlayerInstance.GetAllCars().Values);
        if (currstMyCar != null)
        {
            stMyCar car = CoreGame.Instance.ClientPlayerInstance.GetSingleCar(currstMyCar.carid);
            if (car != null)
            {
                currstMyCar = car;
            }
        }
        RefreshView();
    }

    /// <summary>
    /// The player's fittings (10057) replace the ones kept.
    /// </summary>
    public void PartsShopRefresh(stMyFitting[] fittings)
    {
        List<stMyFitting> lst = new List<stMyFitting>();
        // A null array gives an empty list; null entries and entries with id 0 are dropped.
        for (int i = 0; fittings != null && i < fittings.Length; i++)
        {
            if (fittings[i] != null && fittings[i].id != 0)
            {
                lst.Add(fittings[i]);
            }
        }
        // The store is cleared first so that entries missing from this reply do not remain.
        CoreGame.Instance.ClientPlayerInstance.GetAllFittings().Clear();
        CoreGame.Instance.ClientPlayerInstance.SetFittings(lst.ToArray());
        RefreshView();
    }

    /// <summary>
    /// A bought fitting (10059) joins the player's ones.
    /// </summary>
    public void BuyRefreshData(stMyFitting fit)
    {
        // Indexing by id either adds the fitting or overwrites the entry with the same id.
        CoreGame.Instance.ClientPlayerInstance.GetAllFittings()[fit.id] = fit;
        RefreshView();
    }

    public void LoadFitting(s2c_syn_load_fit msg)
    {
        OnCarFitting(msg.car, msg.fit);
    }

    public void UnLoadFitting(s2c_syn_unload_fit msg)
    {
        OnCarFitting(msg.car, msg.fit);
    }

    /// <summary>
    /// Load and unload replies are handled the same way: the stored fitting is replaced by the
    /// server's copy. When the ids match, the server's car object replaces both the chosen car and
    /// its entry in m_Cars, so the slot icons read its updated fittings.
    /// </summary>
    private void OnCarFitting(stMyCar car, stMyFitting fit)
    {
        CoreGame.Instance.ClientPlayerInstance.GetAllFittings()[fit.id] = fit;
        if (currstMyCar != null && currstMyCar.carid == car.carid)
        {
            currstMyCar = car;
        }
        // A car that is not already in the list is not added.
        int index = m_Cars.FindIndex(c => c.carid == car.carid);
        if (index >= 0)
        {
            m_Cars[index] = car;
        }
        RefreshView();
    }

    /// <summary>
    /// Called every frame by the open window.
    /// </summary>
    public void Update()
    {
    }

    /// <summary>
    /// The window is gone: the try-on and the model go with it.
    /// </summary>
    public void Destroy()
    {
        // RefreshView and ResetTryOn both check this field, so replies that arrive after the
        // window closes only update stored data.
        m_UIPartsShopView = null;
        m_PartsShopCarModeCtrl = null;
        TryOnDic.Clear();
    }

    private PartsShopItem[] GetItems()
    {
        // Inactive rows are included, so rows hidden by an earlier refresh can be shown again.
        return m_UIPartsShopView.m_UIWrapContent.GetComponentsInChildren<PartsShopItem>(true);
    }

    /// <summary>
    /// Fills the rows with the tab's fittings and the slot icons with the car's fitted ones.
    /// </summary>
    private void RefreshView()
    {
        if (m_UIPartsShopView == null)
        {
            return;
        }

        List<stMyFitting> lst = new List<stMyFitting>();
        // In owned mode the new-items tab lists every owned fitting, not only new ones.
        if (m_bMe)
        {
            foreach (stMyFitting fit in CoreGame.Instance.ClientPlayerInstance.GetAllFittings().Values)
            {
                if (m_Tab == TabNew || fit.type == m_Tab)
                {
                    lst.Add(fit);
                }
            }
        }
        else
        {
            FittingData[] all = SingletonTable<FittingDataManager>.Instance.GetAllItem();
            for (int i = 0; i < all.Length; i++)
            {
                // Only rows on sale are offered; on the new-items tab the isnew flag picks rows of
                // any type.
                if (all[i].insale != 1)
                {
                    continue;
                }
                if ((m_Tab == TabNew && all[i].isnew == 1) || (m_Tab != TabNew && all[i].type == m_Tab))
                {
                    stMyFitting fit = new stMyFitting();
                    fit.id = all[i].id;
                    fit.type = all[i].type;
                    lst.Add(fit);
                }
            }
        }

        PartsShopItem[] items = GetItems();
        // The view sets how many rows exist. With 10 rows and 12 fittings, the first 10 are shown;
        // with 12 rows and 10 fittings, the last 2 rows are hidden.
        for (int i = 0; i < items.Length; i++)
        {
            if (i < lst.Count)
            {
                items[i].gameObject.SetActive(true);
                items[i].Init(lst[i], m_bMe);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }
        // After the active rows change, they are laid out again and the scroll view returns to its
        // start.
        m_UIPartsShopView.m_UIWrapContent.Reposition();
        m_UIPartsShopView.m_UIScrollView.ResetPosition();

        SetSlotIcons();
    }

    private void SetSlotIcons()
    {
        // Indexed directly by fitting type 1 to 6, so index 0 stays unused. A later fitting of the
        // same type overwrites an earlier icon.
        string[] icons = new string[7];
        if (currstMyCar != null && currstMyCar.fittings != null)
        {
            for (int i = 0; i < currstMyCar.fittings.Length; i++)
            {
                FittingData fit = SingletonTable<FittingDataManager>.Instance.GetItem(currstMyCar.fittings[i]);
                if (fit != null && fit.type >= 1 && fit.type <= 6)
                {
                    icons[fit.type] = fit.icon;
                }
            }
        }
        // A null icon hides that slot's image; each setter gets a visibility flag and the sprite
        // name.
        m_UIPartsShopView.Setsp_Charactermask(icons[1] != null, icons[1]);
        m_UIPartsShopView.Setsp_Enginemask(icons[2] != null, icons[2]);
        m_UIPartsShopView.Setsp_Balloonmask(icons[3] != null, icons[3]);
        m_UIPartsShopView.Setsp_Accelerateicon(icons[4] != null, icons[4]);
        m_UIPartsShopView.Setsp_Decorateicon(icons[5] != null, icons[5]);
        m_UIPartsShopView.Setsp_Headdresskicon(icons[6] != null, icons[6]);
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPartsShopView_Btn_meCatpark", OnMeCatpark);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPartsShopView_Btn_PartsShop", OnPartsShop);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPartsShopView_Btn_new", OnNew);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPartsShopView_Btn_Character", OnCharacter);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPartsShopView_Btn_Engine", OnEngine);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPartsShopView_Btn_Balloon", OnBalloon);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPartsShopView_Btn_Accelerate", OnAccelerate);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPartsShopView_Btn_Decorate", OnDecorate);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPartsShopView_Btn_Headdress", OnHeaddress);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPartsShopView_Btn_Refresh", OnRefresh);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPartsShopView_Btn_Left", OnLeft);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPartsShopView_Btn_Right", OnRight);
        base.Dispose();
    }
}
