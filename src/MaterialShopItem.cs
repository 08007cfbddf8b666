using UnityEngine;
using ZalviTix;

/// <summary>
/// A row of the material shop list (UIMaterialShopView.MaterialShopItemList): a material of the
/// table on the material tab, or a component on sale (item) on the component tab. A click asks to
/// buy one, as the car shop's rows do: the confirm prompt (7 a material, 8 a component), or the
/// too-little-gold (1) / too-few-diamonds (0) prompt.
/// </summary>
public class MaterialShopItem : MonoBehaviour
{
    [SerializeField]
    private UILabel lblname;
    [SerializeField]
    private UILabel lblcount;
    [SerializeField]
    private UILabel lblcurrentcount;
    [SerializeField]
    private UISprite itemicon;
    [SerializeField]
    private UISprite tokenicon;

    private MaterialData m_materialData;
    private stMaterialItem m_item;

    /// <summary>
    /// item is null on the material tab. The price shown is the discounted one (price*discount/100).
    /// </summary>
    public void Init(MaterialData materialdata, stMaterialItem item)
    {
        UIEventListener.Get(this.gameObject).onClick = OnSelectedItem;
        m_materialData = materialdata;
        m_item = item;
        lblname.text = materialdata.name;
        itemicon.spriteName = materialdata.icon;
        lblcount.text = string.Format("{0}", materialdata.price * materialdata.discount / 100);
        tokenicon.spriteName = materialdata.token == 0 ? "jinbi01" : "zhuangshi01";
        lblcurrentcount.text = string.Format("{0}", CoreGame.Instance.ClientPlayerInstance.GetSingleMaterialCount(materialdata.id));
    }

    void OnSelectedItem(GameObject go)
    {
        int money = m_materialData.token == 0 ? CoreGame.Instance.ClientPlayerInstance.gold : CoreGame.Instance.ClientPlayerInstance.diamond;
        if (money < m_materialData.price * m_materialData.discount / 100)
        {
            UISingleton<PromptboxCtrl>.Instance.SetData(m_materialData.token == 0 ? 1 : 0, 0);
        }
        else if (m_item == null)
        {
            UISingleton<PromptboxCtrl>.Instance.SetData(7, m_materialData.id);
        }
        else
        {
            UISingleton<PromptboxCtrl>.Instance.SetData(8, m_item.itemid);
        }
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
    }
}
