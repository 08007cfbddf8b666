/*
 * Drives the car park window, which has a tab listing every shop car and a tab listing owned cars.
 * SetData stores the server list before OpenView, and the loaded window starts on the shop tab
 * through RefreshCarData. RefreshCarData rebuilds CarparShopDataDic (all cars) and MyShopDataDic
 * (entries with have == 1), then binds the pooled items. The wrap content calls OnUpdateItem for
 * recycled items. _CarparkpanellItems maps each car id to the item that shows it, so BuySucceed
 * and GobattleSucceed can redraw just that item. infoCallBack opens the skill panel for a clicked
 * item.
 */
using DG.Tweening;
using ZalviTix;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class CarParkCtrl : UISingleton<CarParkCtrl>, ISystemCtrl
{
    public UICarparkView m_UICarparkView;
    /// <summary>
    /// Records the active tab; the tab handlers use it to ignore clicks on the tab that is already
    /// shown.
    /// </summary>
    CurType m_CurType;
    shopdata[] _shopdatas;
    public Dictionary<int, shopdata> MyShopDataDic = new Dictionary<int, shopdata>();
    public Dictionary<int, shopdata> CarparShopDataDic = new Dictionary<int, shopdata>();

    /// <summary>
    /// Car id to the pooled item that shows it; rebuilt by UpdateItem and kept current by
    /// OnUpdateItem as items are recycled.
    /// </summary>
    public Dictionary<int, CarparkpanellItem> _CarparkpanellItems = new Dictionary<int, CarparkpanellItem>();
    private List<shopdata> _shopdataList = new List<shopdata>();
    public CarParkCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UICarparkpanel_Btn_shop", CarParkShop);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UICarparkpanel_Btn_meCatpark", CarParkMeCarPark);
    }

    public void CloseView()
    {
        if (m_UICarparkView == null)
            return;

        m_UICarparkView.CloseSecondLevelUI();
    }

    void CarParkShop(object[] p)
    {
        if (m_CurType == CurType.shopCar)
        {
            return;
        }
        // The shop tab asks the server for shop info instead of reusing CarparShopDataDic; the
        // owned tab below redraws from MyShopDataDic.
        NetRequest.Send_GetShopinfo_Msg();
        m_UICarparkView.m_ScrollVIew.ResetPosition();
    }
    void CarParkMeCarPark(object[] p)
    {
        if (m_CurType == CurType.MeCar)
        {
            return;
        }
        RefreshMeCarData(MyShopDataDic.Values.ToList());
        m_UICarparkView.m_ScrollVIew.ResetPosition();
    }

    /// <summary>
    /// Replaces a car in the all-cars map only if it is already there, but adds it to the owned map
    /// if missing, so a bought car joins the owned tab.
    /// </summary>
    void UpdateBuyAndBattle(shopdata _shopdata)
    {
        //更新全部
        if (CarparShopDataDic.ContainsKey(_shopdata.carid))
        {
            CarparShopDataDic[_shopdata.carid] = _shopdata;
        }
        //更新拥有
        if (MyShopDataDic.ContainsKey(_shopdata.carid))
        {
            MyShopDataDic[_shopdata.carid] = _shopdata;
        }
        else
        {
            MyShopDataDic.Add(_shopdata.carid, _shopdata);
        }
    }

    public void RefreshCarData(shopdata[] lst)
    {
        if (lst == null)
        {
            return;
        }
        m_UICarparkView.Btn_shop.SetActive(false);
        m_UICarparkView.Btn_shopno.SetActive(true);
        m_UICarparkView.Btn_meCatpark.SetActive(true);
        m_UICarparkView.Btn_meCatparkno.SetActive(false);

        // New dictionaries replace the old ones, so copies held elsewhere stop being updated.
        if (CarparShopDataDic != null)
        {
            CarparShopDataDic.Clear();
            CarparShopDataDic = null;
        }
        CarparShopDataDic = new Dictionary<int, shopdata>();

        if (MyShopDataDic != null)
        {
            MyShopDataDic.Clear();
            MyShopDataDic = null;
        }
        MyShopDataDic = new Dictionary<int, shopdata>();

        for (int i = 0; i < lst.Length; i++)
        {
            // If carids repeat, the first entry is kept in the all-cars map; the owned map uses
            // Add, so two owned entries with the same carid throw.
            if (CarparShopDataDic.ContainsKey(lst[i].carid) == false)
            {
                CarparShopDataDic.Add(lst[i].carid, lst[i]);
            }
            //处理已经购买的车辆
            if (lst[i].have == 1)
            {
                MyShopDataDic.Add(lst[i].carid, lst[i]);
            }
        }
        // Binds the full sorted array, duplicates included, while the wrap range covers lst.Length
        // entries.
        UpdateItem(sortShopdata(lst.ToList()));
        m_UICarparkView.m_UIWrapContent.minIndex = 0;
        m_UICarparkView.m_UIWrapContent.maxIndex = lst.Length - 1;
        // Set only here, but it stays assigned while the owned tab is shown.
        m_UICarparkView.m_UIWrapContent.onInitializeItem = OnUpdateItem;
        m_CurType = CurType.shopCar;
    }
    public void RefreshMeCarData(List<shopdata> lst)
    {
        if (lst == null)
        {
            return;
        }

        m_UICarparkView.Btn_shop.SetActive(true);
        m_UICarparkView.Btn_shopno.SetActive(false);
        m_UICarparkView.Btn_meCatpark.SetActive(false);
        m_UICarparkView.Btn_meCatparkno.SetActive(true);
        // Rewrites the shopdata objects themselves, so MyShopDataDic sees -1 afterward. With
        // seconds 30, int.MaxValue and 10, the descending sort gives 30, 10, -1 instead of putting
        // the int.MaxValue entry first.
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i].second == int.MaxValue)
            {
                lst[i].second = -1;
            }
        }
        UpdateItem(sortShopdataTime(lst));

        m_UICarparkView.m_UIWrapContent.minIndex = 0;
        m_UICarparkView.m_UIWrapContent.maxIndex = lst.Count - 1;
        m_CurType = CurType.MeCar;
    }
    /// <summary>
    /// Redraws the item only if the car is currently bound to one; the maps are updated either way.
    /// </summary>
    public void BuySucceed(shopdata shop)
    {
        if (_CarparkpanellItems.ContainsKey(shop.carid))
        {
            _CarparkpanellItems[shop.carid].Init(shop, infoCallBack);
        }
        UpdateBuyAndBattle(shop);
        ClientLog.Instance.Log(string.Format("购买{0}成功", shop.carid));
    }

    public void GobattleSucceed(shopdata[] shop)
    {
        for (int i = 0; i < shop.Length; i++)
        {
            if (_CarparkpanellItems.ContainsKey(shop[i].carid))
            {
                _CarparkpanellItems[shop[i].carid].Init(shop[i], infoCallBack);
            }
            UpdateBuyAndBattle(shop[i]);
            // Every entry is redrawn and stored, but only entries with cartype 1 are logged.
            if (shop[i].cartype == 1)
            {
                ClientLog.Instance.Log(string.Format("{0}出战成功", shop[i].carid));
            }
        }
    }
    public override void Dispose()
    {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UICarparkpanel_Btn_shop", CarParkShop);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UICarparkpanel_Btn_meCatpark", CarParkMeCarPark);
    }

    public void SetData(shopdata[] shopdatas)
    {
        _shopdatas = shopdatas;
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    public void GetUIWindowViewBase(GameObject obj)
    {
        m_UICarparkView = obj.GetComponent<UICarparkView>();

        RefreshCarData(_shopdatas);
    }

    /// <summary>
    /// Binds the first min(count, pool size) pooled items in list order and hides the rest. With 3
    /// cars and 5 items, items 3 and 4 are deactivated; with 8 cars, only the 5 items are bound,
    /// and the rest wait for OnUpdateItem.
    /// </summary>
    void UpdateItem(List<shopdata> _shopdatas)
    {
        m_UICarparkView.m_UIWrapContent.SortAlphabetically();
        m_UICarparkView.m_ScrollVIew.ResetPosition();

        if (_CarparkpanellItems != null)
        {
            _CarparkpanellItems.Clear();
            _CarparkpanellItems = null;
        }
        _CarparkpanellItems = new Dictionary<int, CarparkpanellItem>();

        //处理多余的
        if (_shopdatas.Count >= m_UICarparkView.CarparkpanellItems.Count)
        {
            for (int i = 0; i < m_UICarparkView.CarparkpanellItems.Count; i++)
            {
                m_UICarparkView.CarparkpanellItems[i].gameObject.SetActive(true);
                m_UICarparkView.CarparkpanellItems[i].Init(_shopdatas[i], infoCallBack);
                _CarparkpanellItems.Add(_shopdatas[i].carid, m_UICarparkView.CarparkpanellItems[i]);
            }
        }
        else
        {
            for (int i = 0; i < _shopdatas.Count; i++)
            {
                m_UICarparkView.CarparkpanellItems[i].gameObject.SetActive(true);
                m_UICarparkView.CarparkpanellItems[i].Init(_shopdatas[i], infoCallBack);
                _CarparkpanellItems.Add(_shopdatas[i].carid, m_UICarparkView.CarparkpanellItems[i]);
            }
            for (int i = _shopdatas.Count; i < m_UICarparkView.CarparkpanellItems.Count; i++)
            {
                m_UICarparkView.CarparkpanellItems[i].gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Inactive items are skipped. Each call re-sorts the current tab's map, so the order matches
    /// the sort UpdateItem used.
    /// </summary>
    private void OnUpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (!go.activeSelf)
            return;
        CarparkpanellItem _shopitem = go.GetComponent<CarparkpanellItem>();

        if (m_CurType == CurType.MeCar)
        {
            _shopdataList = sortShopdataTime(MyShopDataDic.Values.ToList());
        }
        else if (m_CurType == CurType.shopCar)
        {
            _shopdataList = sortShopdata(CarparShopDataDic.Values.ToList());
        }

        if (_shopdataList == null || _shopdataList.Count <= 0)
            return;

        // An item can be mapped under an old car id; that mapping is removed first so a later
        // BuySucceed does not redraw the wrong item.
        if (_shopdataList.Count > wrapIndex)
        {
            // Drops the mapping of the car the item showed before mapping it to the new car.
            foreach (int oldCarid in _CarparkpanellItems.Where(kv => kv.Value == _shopitem).Select(kv => kv.Key).ToList())
                _CarparkpanellItems.Remove(oldCarid);
        }

        // If realIndex is past the list, the item keeps its old content and is left unmapped.
        if (_shopdataList.Count > realIndex)
        {
            if (!_CarparkpanellItems.ContainsKey(_shopdataList[realIndex].carid))
            {
                _CarparkpanellItems.Add(_shopdataList[realIndex].carid, _shopitem);
            }
            
            if (_shopdataList[realIndex] != null)
            {
                _shopitem.Init(_shopdataList[realIndex], infoCallBack);
            }
        }
    }
    /// <summary>
    /// iParam is a shop table id. It is resolved to a car attribute row, whose skills text is split
    /// on commas; for example, "a,b" gives two entries for the panel.
    /// </summary>
    void infoCallBack(ParamData _paramData)
    {
        ShopData _shopTable = SingletonTable<ShopDataManager>.Instance.GetItem(_paramData.iParam);
        BumperCarAttribute _CarTable = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_shopTable.carID);
        string[] _skils = _CarTable.skills.Split(',');

        m_UICarparkView.carinfo.gameObject.SetActive(true);
        m_UICarparkView.CarinfoAnimation.Play("UICarparkpanelCarinfo");

        m_UICarparkView.carinfo.SetInfo(_skils);
    }

    /// <summary>
    /// Sorts the passed list in place, descending by second, with swaps across each pair, and
    /// returns that same list. For seconds 10, 30, 20, the result is 30, 20, 10.
    /// </summary>
    private List<shopdata> sortShopdataTime(List<shopdata> _ints)
    {
        List<shopdata> result = _ints;
        for (int i = 0; i < result.Count; i++)
        {
            for (int j = i; j < result.Count; j++)
            {
                if (result[i].second < result[j].second)
                {
                    shopdata _lick = result[i];
                    result[i] = result[j];
                    result[j] = _lick;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Same in-place pairwise swap, but ascending by carid. For 5, 2, 9, the first pass swaps 5 and
    /// 2, giving 2, 5, 9.
    /// </summary>
    private List<shopdata> sortShopdata(List<shopdata> _ints)
    {
        List<shopdata> result = _ints;
        for (int i = 0; i < result.Count; i++)
        {
            for (int j = i; j < result.Count; j++)
            {
                if (result[i].carid > result[j].carid)
                {
                    shopdata _lick = result[i];
                    result[i] = result[j];
                    result[j] = _lick;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Clears and nulls every cached collection. RefreshCarData recreates both dictionaries and
    /// UpdateItem recreates the item map, but _shopdataList is only reassigned in OnUpdateItem.
    /// </summary>
    public void Destroy()
    {
        if (_shopdataList != null)
        {
            _shopdataList.Clear();
            _shopdataList = null;
        }
        if (MyShopDataDic != null)
        {
            MyShopDataDic.Clear();
            MyShopDataDic = null;
        }
        if (CarparShopDataDic != null)
        {
            CarparShopDataDic.Clear();
            CarparShopDataDic = null;
        }
        if (_CarparkpanellItems != null)
        {
            _CarparkpanellItems.Clear();
            _CarparkpanellItems = null;
        }
    }
}
