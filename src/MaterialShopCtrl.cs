using System.Collections.Generic;
using UnityEngine;
using ZalviTix;

/// <summary>
/// Material shop window (UIMaterialShopView) with its material, component and lucky-wheel tabs.
/// The material tab lists the materials of the table, the component tab the player's components
/// on sale (10065, asked for by the main menu) with the price of the next refresh; this controller
/// switches tabs, asks for a refresh and runs the lucky wheel: draw (c2s_roulette_ballot) → items
/// (s2c_syn_roulette_item) → after the spin the reward window → its close ends the draw (LuckyPlayFinish).
/// </summary>
public class MaterialShopCtrl : UISingleton<MaterialShopCtrl>, ISystemCtrl
{
    public UIMaterialShopView m_UIMaterialShopView;

    /// <summary>
    /// True from the draw request until the reward window is closed; the shop, the top-up
    /// windows and this window's exit wait meanwhile.
    /// </summary>
    public bool bLuck;

    private MaterialType m_CurType = MaterialType.Material;

    private bool m_bLuckyRedDot;
    private bool m_bComponentRedDot;

    /// <summary>
    /// The drawn items wait here while the wheel spins, until m_ShowTime.
    /// </summary>
    private List<attleAwardData> m_LuckyAwards;
    private s2c_syn_material_shop m_MaterialShop;
    private float m_ShowTime;
    private const float SpinTime = 2f;

    public MaterialShopCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMaterialShopView_Btn_Material", OnMaterialBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMaterialShopView_Btn_Component", OnComponentBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMaterialShopView_Btn_Lucky", OnLuckyBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMaterialShopView_Btn_Refresh", OnRefreshBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMaterialShopView_Btn_startluck", OnStartLuckBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMaterialShopView_Btn_Exit", OnExitBtn);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UIMaterialShopView = obj.GetComponent<UIMaterialShopView>();
        m_UIMaterialShopView.SetLuckyRedDot(m_bLuckyRedDot);
        m_UIMaterialShopView.SetComponentRedDot(m_bComponentRedDot);
        ShowTab(m_CurType);
    }

    private void ShowTab(MaterialType type)
    {
        m_CurType = type;
        m_UIMaterialShopView.SetMaterial(type);
        m_UIMaterialShopView.shop.SetActive(type != MaterialType.Lucky);
        m_UIMaterialShopView.Lucky.SetActive(type == MaterialType.Lucky);
        if (type == MaterialType.Lucky)
        {
            NetRequest.Send_Get_Routelle_Info();
        }
        RefreshMaterial();
    }

    #region 按钮

    private void OnMaterialBtn(object[] p)
    {
        if (bLuck) return;
        ShowTab(MaterialType.Material);
    }

    private void OnComponentBtn(object[] p)
    {
        if (bLuck) return;
        ShowTab(MaterialType.Component);
    }

    private void OnLuckyBtn(object[] p)
    {
        if (bLuck) return;
        ShowTab(MaterialType.Lucky);
    }

    private void OnRefreshBtn(object[] p)
    {
        NetRequest.Send_Refresh_Material_Shop();
    }

    private void OnStartLuckBtn(object[] p)
    {
        if (bLuck) return;
        bLuck = true;
        m_UIMaterialShopView.StartLuckEffect.SetActive(true);
        NetRequest.Send_Routelle();
    }

    private void OnExitBtn(object[] p)
    {
        if (bLuck)
        {
            ClientLog.Instance.Log("正在抽奖");
            return;
        }
        m_UIMaterialShopView.CloseSecondLevelUI();
    }

    #endregion

    /// <summary>
    /// Free draw (isFree 1): the button shows "free"; otherwise the next draw's cost and the
    /// countdown to the next free one.
    /// </summary>
    public void Refresh(s2c_syn_roulette_info msg)
    {
        if (m_UIMaterialShopView == null)
        {
            return;
        }
        m_UIMaterialShopView.SetButton(msg.isFree == 1 ? null : msg);
    }

    /// <summary>
    /// The components on sale and the refresh count (10065).
    /// </summary>
    public void RefreshComponent(s2c_syn_material_shop msg)
    {
        m_MaterialShop = msg;
        RefreshMaterial();
    }

    /// <summary>
    /// Fills the rows of the shown tab; called again when the player's materials change (10058),
    /// so the owned counts follow. The component tab shows the next refresh's price from
    /// refresh_cost (refreshNum + 1, past the table its last row), as the server takes it.
    /// </summary>
    public void RefreshMaterial()
    {
        if (m_UIMaterialShopView == null || m_CurType == MaterialType.Lucky)
        {
            return;
        }
        MaterialData[] materials = SingletonTable<MaterialDataManager>.Instance.GetMaterials();
        stMaterialItem[] items = m_MaterialShop != null ? m_MaterialShop.items : new stMaterialItem[0];
        int count = m_CurType == MaterialType.Material ? materials.Length : items.Length;
        List<MaterialShopItem> rows = m_UIMaterialShopView.MaterialShopItemList;
        for (int i = 0; i < rows.Count; i++)
        {
            rows[i].gameObject.SetActive(i < count);
            if (i < count && m_CurType == MaterialType.Material)
            {
                rows[i].Init(materials[i], null);
            }
            else if (i < count)
            {
                rows[i].Init(SingletonTable<MaterialDataManager>.Instance.GetItem(items[i].materialid), items[i]);
            }
        }
        m_UIMaterialShopView.Grid.Reposition();
        if (m_CurType == MaterialType.Component && m_MaterialShop != null)
        {
            RefreshCostData cost = SingletonTable<RefreshCostDataManager>.Instance.GetItem(m_MaterialShop.refreshNum + 1)
                ?? SingletonTable<RefreshCostDataManager>.Instance.GetItem(SingletonTable<RefreshCostDataManager>.Instance.GetAllItem().Length);
            m_UIMaterialShopView.Setlb_Free(cost.cost == 0);
            m_UIMaterialShopView.Setls_refreshprice(cost.cost == 0 ? null : cost.cost.ToString());
            m_UIMaterialShopView.Setsp_refreshsprite(cost.cost == 0 ? null : "zhuangshi01");
        }
    }

    /// <summary>
    /// The drawn roulette rows: type 1 is gold, any other type an item of the material table.
    /// They are shown once the wheel has spun (Update).
    /// </summary>
    public void LuckyFinish(int[] itemids)
    {
        List<attleAwardData> awards = new List<attleAwardData>();
        for (int i = 0; itemids != null && i < itemids.Length; i++)
        {
            RouletteData row = SingletonTable<RouletteDataManager>.Instance.GetItem(itemids[i]);
            if (row == null)
            {
                continue;
            }
            attleAwardData data = new attleAwardData();
            data.titlename = row.name;
            data.num = row.itemcount;
            if (row.type == 1)
            {
                data.spritename = "5";
            }
            else
            {
                MaterialData materdata = SingletonTable<MaterialDataManager>.Instance.GetItem(row.itemid);
                if (materdata != null)
                {
                    data.spritename = materdata.icon;
                }
            }
            awards.Add(data);
        }
        m_LuckyAwards = awards;
        m_ShowTime = Time.time + SpinTime;
        if (m_UIMaterialShopView != null)
        {
            m_UIMaterialShopView.SpreadEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Called every frame by the open window: once the spin time is over the drawn items are
    /// shown in the reward window.
    /// </summary>
    public void Update()
    {
        if (m_LuckyAwards == null || Time.time < m_ShowTime)
        {
            return;
        }
        List<attleAwardData> awards = m_LuckyAwards;
        m_LuckyAwards = null;
        m_UIMaterialShopView.StartLuckEffect.SetActive(false);
        m_UIMaterialShopView.SpreadEffect.SetActive(false);
        UISingleton<BattleRewardCtrl>.Instance.OpenLuckyReward(awards);
    }

    /// <summary>
    /// The reward window was closed: the draw is over and the wheel's next cost is asked for.
    /// </summary>
    public void LuckyPlayFinish()
    {
        bLuck = false;
        UISingleton<CurrencyResCtrl>.Instance.RefreshNum();
        NetRequest.Send_Get_Routelle_Info();
    }

    public void SetLuckyRedDot(bool b)
    {
        m_bLuckyRedDot = b;
        if (m_UIMaterialShopView != null)
        {
            m_UIMaterialShopView.SetLuckyRedDot(b);
        }
    }

    public void SetComponentRedDot(bool b)
    {
        m_bComponentRedDot = b;
        if (m_UIMaterialShopView != null)
        {
            m_UIMaterialShopView.SetComponentRedDot(b);
        }
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMaterialShopView_Btn_Material", OnMaterialBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMaterialShopView_Btn_Component", OnComponentBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMaterialShopView_Btn_Lucky", OnLuckyBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMaterialShopView_Btn_Refresh", OnRefreshBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMaterialShopView_Btn_startluck", OnStartLuckBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMaterialShopView_Btn_Exit", OnExitBtn);
        base.Dispose();
    }
}
