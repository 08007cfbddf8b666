using System.Collections.Generic;
using UnityEngine;
using ZalviTix;

/// <summary>
/// Top-up shop (UIGoldShopView): tab 0 sells gold (shop_convert_ios rows of ItemType 0), tab 1
/// diamonds (ItemType 1). The tiles come from the same table that PromptboxCtrl buys from by id.
/// </summary>
public class GoldShopCtrl : UISingleton<GoldShopCtrl>, ISystemCtrl
{
    public UIGoldShopView m_UIGoldShopView;

    /// <summary>
    /// Bit mask of the diamond tiers already bought once (eFirstChargeState); a clear bit shows
    /// that tier's first-charge bonus.
    /// </summary>
    public int firstchargestate;

    private int m_Type;

    public GoldShopCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIGoldShopView_Btn_Exit", OnExit);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIGoldShopView_Btn_left", OnLeft);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIGoldShopView_Btn_right", OnRight);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UIGoldShopView = obj.GetComponent<UIGoldShopView>();
        InitData();
    }

    /// <summary>
    /// 0 gold, 1 diamonds; InitData (or the window opening) shows it.
    /// </summary>
    public void SetData(int type)
    {
        m_Type = type;
    }

    /// <summary>
    /// Fills the tab chosen by SetData and hides the other one.
    /// </summary>
    public void InitData()
    {
        if (m_UIGoldShopView == null)
        {
            return;
        }
        List<GoldShopItem> show = m_Type == 0 ? m_UIGoldShopView.GoldShopItemList : m_UIGoldShopView.DiamondShopItemList;
        List<GoldShopItem> hide = m_Type == 0 ? m_UIGoldShopView.DiamondShopItemList : m_UIGoldShopView.GoldShopItemList;
        List<GoldShopData_IOS> datas = SingletonTable<GoldShopDataManager_IOS>.Instance.GetTypeData(m_Type);

        for (int i = 0; i < hide.Count; i++)
        {
            hide[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < show.Count; i++)
        {
            if (i < datas.Count)
            {
                show[i].gameObject.SetActive(true);
                show[i].Init(datas[i]);
            }
            else
            {
                show[i].gameObject.SetActive(false);
            }
        }
        m_UIGoldShopView._ScrollView.ResetPosition();
    }

    /// <summary>
    /// A purchase changes which tiers still give their bonus, so an open diamond tab is redrawn.
    /// </summary>
    public void SetFirstCharge(s2c_first_charge msg)
    {
        firstchargestate = msg.state;
        if (m_UIGoldShopView != null && m_Type == 1)
        {
            InitData();
        }
    }

    private void OnExit(object[] p)
    {
        m_UIGoldShopView.CloseSecondLevelUI();
    }

    private void OnLeft(object[] p)
    {
        SetData(0);
        InitData();
    }

    private void OnRight(object[] p)
    {
        SetData(1);
        InitData();
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIGoldShopView_Btn_Exit", OnExit);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIGoldShopView_Btn_left", OnLeft);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIGoldShopView_Btn_right", OnRight);
        base.Dispose();
    }
}
