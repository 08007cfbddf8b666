/*
 * Runs the car exchange window, which pages through the car table shared with MyPersonalCarCtrl
 * and shows one car at a time with its conversion data. SetData must run before the window opens
 * or the arrows are used, because UpdateItem reads m_CarTables. UpdateItem copies the current
 * car's id and owned flag and passes them to CarsShopCtrl. OnOpenItem looks up that car's
 * CarConvert row and hands it to the view. Exchange and sell clicks open the popup with gold
 * amounts from SetCurrCarId, but only while bMaterialEnough is true. OnReceiveConvertCar marks the
 * car as owned and redraws it.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalviTix;
using DG.Tweening;

public class CarExchangeCtrl : UISingleton<CarExchangeCtrl>, ISystemCtrl
{
    UICarExchangeView m_UICarExchangeView;

    /// <summary>
    /// Filled by UpdateItem from the table, and also overwritten by SetCurrCarId; OnOpenItem swaps
    /// a value of 0 for 1 before the lookup.
    /// </summary>
    int CurrCarId;//当前首个Id
    /// <summary>
    /// Owned flag copied from the table entry; only UpdateItem changes it, so SetCurrCarId leaves
    /// it as it was.
    /// </summary>
    int CurrHave; //是否已经拥有
    /// <summary>
    /// Both gold amounts are set only by SetCurrCarId and go unchanged to the popup.
    /// </summary>
    int CurrConvertGold;
    int CurrSaleGold;

    public struct OwnCarShop
    {
        public int have; //是否拥有
        public CarConvert data; //基础数据
    }

    private enum performance
    {
        none = 0,
        power = 1,
        blood = 2,
        balance = 3,
    }

    /// <summary>
    /// After SetData this holds the same array object as MyPersonalCarCtrl.m_CarTables, not a copy,
    /// so SetConvertCar's writes are visible there too.
    /// </summary>
    CarTable[] m_CarTables; //model基础数据 所有Car
    /// <summary>
    /// Position in m_CarTables; the arrow handlers keep it within 0 to m_sum - 1.
    /// </summary>
    int m_IdIndex = 0;
    int m_sum;
    stMyCar[] stMyCars;

    /// <summary>
    /// Set from outside through SetbMaterialEnough; while false, exchange and sell show a message
    /// instead of the popup.
    /// </summary>
    private bool bMaterialEnough;
    private bool bSaveOpen = false;

    private List<OwnCarShop> m_OwnCarshopdatas = new List<OwnCarShop>();

    public CarExchangeCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UICarExchangeView_exchangebtn", OnExchange);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UICarExchangeView_replenishbtn", OnReplenish);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UICarExchangeView_selloutbtn", OnSellout);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UICarExchangeView_carexchangetipbtn", OnCarexchangetipbtn);

        // The arrow listeners are removed in Dispose, like the four above.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UICarExchangeView_leftArrowbtn", OnLeftArrow);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UICarExchangeView_rightArrowbtn", OnRightArrow);
    }

    /// <summary>
    /// With m_sum 5, index 3 moves to 4 and redraws; at 4 the first check returns, so the last car
    /// stays shown.
    /// </summary>
    private void OnRightArrow(object[] p)
    {
        if (m_IdIndex >= m_sum - 1)
            return;

        int index = m_IdIndex + 1;

        if (index >= m_sum - 1)
            index = m_sum - 1;

        UpdateItem(index);
        OnOpenItem();
    }

    /// <summary>
    /// Steps back one entry; at index 0 nothing happens.
    /// </summary>
    private void OnLeftArrow(object[] p)
    {
        if (m_IdIndex <= 0)
            return;

        int index = m_IdIndex - 1;

        if (index <= 0)
            index = 0;

        UpdateItem(index);
        OnOpenItem();
    }

    void OnCarexchangetipbtn(object[] p)
    {
        UISingleton<TipsCtrl>.Instance.OpenTipsView(m_UICarExchangeView.carexchangetipbtn,3006);
    }
    /// <summary>
    /// Opens the same popup as OnExchange, with false for the mode and the sale gold in place of
    /// the convert gold.
    /// </summary>
    void OnSellout(object[] p)
    {
        if (!bMaterialEnough)
        {
            UISingleton<MessageCtrl>.Instance.Show(48, UIMessageType.none);
            return;
        }
        m_UICarExchangeView.m_CarExchangePopupbox.SetUI(CurrCarId, false, CurrSaleGold);

    }

    void OnReplenish(object[] p)
    {
        UISingleton<CarsShopCtrl>.Instance.SetShopType(shoptype.componet);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarsShopView);
    }

    public void OnSellOutSucceed()
    {
        if (m_UICarExchangeView == null)
            return;
        OnOpenItem();
    }

    /// <summary>
    /// Ignores the message if the window was never loaded. Otherwise it opens the show window for
    /// the received car and plays the view's effect. It then marks CurrCarId as owned, not
    /// msg.car.carid, and re-reads the entry so the view shows have = 1.
    /// </summary>
    public void OnReceiveConvertCar(s2c_syn_convert_car msg)
    {
        if (m_UICarExchangeView == null)
            return;

        if(msg == null || msg.car == null)
        {
            return;
        }

        UISingleton<CarShowCtrl>.Instance.OnShowCar(msg.car.carid);
        m_UICarExchangeView.OnPlayParticleSystem(msg.car);
        SetConvertCar(CurrCarId);
        UpdateItem(m_IdIndex);
        OnOpenItem();

    }

    void SetConvertCar(int carId)
    {
        for (int i = 0; i < m_CarTables.Length; i++)
        {
            if (carId == m_CarTables[i].carId)
            {
                m_CarTables[i].have = 1;
                break;
            }
        }
    }

    void OnExchange(object[] p)
    {
        if (!bMaterialEnough)
        {
            UISingleton<MessageCtrl>.Instance.Show(49, UIMessageType.none);
            return;
        }
        m_UICarExchangeView.m_CarExchangePopupbox.SetUI(CurrCarId, true, CurrConvertGold);
    }

    /// <summary>
    /// Returns without changes if MyPersonalCarCtrl has no table or the index is past its end;
    /// otherwise it adopts that table and selects the car.
    /// </summary>
    public void SetData(int carId)
    {
        if (UISingleton<MyPersonalCarCtrl>.Instance.m_CarTables == null)
        {
            return;
        }

        int index = UISingleton<MyPersonalCarCtrl>.Instance.GetIndexCars(carId);
        if (index >= UISingleton<MyPersonalCarCtrl>.Instance.m_CarTables.Length)
        {
            return;
        }

        m_IdIndex = index;
        m_CarTables = UISingleton<MyPersonalCarCtrl>.Instance.m_CarTables;
        m_sum = UISingleton<MyPersonalCarCtrl>.Instance.m_CarTables.Length;
        UpdateItem(m_IdIndex);
    }

    void UpdateItem(int index)
    {
        CurrCarId = m_CarTables[index].carId;
        CurrHave = m_CarTables[index].have;
        m_IdIndex = index;
        UISingleton<CarsShopCtrl>.Instance.SetCurrCarId(CurrCarId, CurrHave);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UICarExchangeView = obj.GetComponent<UICarExchangeView>();
        OnOpenItem();
    }

    /// <summary>
    /// Redraws the current car from CurrCarId and CurrHave; needs m_UICarExchangeView to be set, so
    /// it only runs after the window has loaded.
    /// </summary>
    void OnOpenItem()
    {
        if (CurrCarId == 0)
        {
            CurrCarId = 1;
        }

        CarConvert stCarConvert = SingletonTable<CarConvertManager>.Instance.GetItem(CurrCarId);
        OwnCarShop data = new OwnCarShop();
        data.have = CurrHave;
        data.data = stCarConvert;
        m_UICarExchangeView.OnCatItem(CurrCarId, data);
    }

    public void SetbMaterialEnough(bool active)
    {
        bMaterialEnough = active;
    }

    public void SetCurrCarId(int _carId, int convertGold, int saleGold)
    {
        CurrCarId = _carId;
        CurrConvertGold = convertGold;
        CurrSaleGold = saleGold;
    }

    public int GetMaterial(int materialId)
    {
        return CoreGame.Instance.ClientPlayerInstance.GetSingleMaterialCount(materialId);
    }

    public void SetEmpty()
    {
    }

    public override void Dispose()
    {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UICarExchangeView_exchangebtn", OnExchange);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UICarExchangeView_replenishbtn", OnReplenish);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UICarExchangeView_selloutbtn", OnSellout);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UICarExchangeView_carexchangetipbtn", OnCarexchangetipbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UICarExchangeView_leftArrowbtn", OnLeftArrow);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UICarExchangeView_rightArrowbtn", OnRightArrow);
    }
}
