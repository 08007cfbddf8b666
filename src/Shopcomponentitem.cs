/*
 * Shop entry for a component material in the owned-parts view. Init stores the stMaterialItem, and
 * SetUI looks up its MaterialData by materialid and shows name, icon, price, currency, owned count
 * and any discount. A click first reports the item id and selection icon through
 * OnSelectedCallBack. It then checks the single-unit price against the player's gold (token 0) or
 * diamonds (other tokens) and opens the prompt box, either with a shortage prompt or with
 * SetData(8, itemid).
 */
using UnityEngine;
using System;
//------------------------------------------------------------
//功能：小车界面/我的配件界面/材料Item
//------------------------------------------------------------
public class Shopcomponentitem : MonoBehaviour 
{
    /// <summary>
    /// 选中回调
    /// </summary>
    public Action<int, GameObject> OnSelectedCallBack;

    [SerializeField]
    private UILabel lblname;
    [SerializeField]
    private GameObject goldicon;
    [SerializeField]
    private GameObject gemicon;
    [SerializeField]
    private UILabel lblcount;
    [SerializeField]
    private UISprite itemicon;
    [SerializeField]
    private UILabel lblcurrentcount;
    [SerializeField]
    private GameObject SelectedIcon;

    /// <summary>
    /// Set by SetUI; the click handler reads its token and price.
    /// </summary>
    private MaterialData m_materialData;
    /// <summary>
    /// Set in Init; if it is still null, a click only fires the callback.
    /// </summary>
    private stMaterialItem m_item;

    [SerializeField]
    private GameObject buycarbox;

    [SerializeField]
    private GameObject discountIcon;
    [SerializeField]
    private GameObject lineation;
    [SerializeField]
    private UILabel lbldiscount;
    /// <summary>
    /// item.itemid rather than the material id; passed to the callback.
    /// </summary>
    int Id;

    void Update()
    {
    }

    public void Init(stMaterialItem item)
    {
        UIEventListener.Get(this.gameObject).onClick = OnSelectedItem;
        Id = item.itemid;
        m_item = item;
        SetUI(item);
    }

    void OnSelectedItem(GameObject go)
    {
        if (OnSelectedCallBack != null)
        {
            OnSelectedCallBack(Id, SelectedIcon);
        }
        if (m_item == null)
            return;
        if (m_materialData.token == 0)
        {
            // Affordability compares one unit's price, e.g. price 50 and gold 40 leads to the
            // shortage prompt SetData(1, 0).
            if (CoreGame.Instance.ClientPlayerInstance.gold < m_materialData.price)
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(1, 0);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
            else
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(8, m_item.itemid);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
        }
        else
        {
            // A diamond shortage uses SetData(0, 0); the affordable case opens the same prompt as
            // the gold branch.
            if (CoreGame.Instance.ClientPlayerInstance.diamond < m_materialData.price)
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(0, 0);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
            else
            {
                UISingleton<PromptboxCtrl>.Instance.SetData(8, m_item.itemid);
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            }
        }
    }

    void SetUI(stMaterialItem item)
    {
        // The selection icon is hidden on every fill; a click hands it to OnSelectedCallBack.
        SelectedIcon.SetActive(false);
        MaterialData materialdata = SingletonTable<MaterialDataManager>.Instance.GetItem(item.materialid);
        m_materialData = materialdata;
        // The owned count comes from the player's material totals for this material id.
        int count = CoreGame.Instance.ClientPlayerInstance.GetSingleMaterialCount(materialdata.id);
        lblname.text = string.Format("{0}", materialdata.name);
        itemicon.spriteName = materialdata.icon;
        lblcount.text = string.Format("{0}", materialdata.price);
        goldicon.SetActive(materialdata.token == 0);
        gemicon.SetActive(materialdata.token == 1);
        lblcurrentcount.text = string.Format("{0}", count);

        SetDiscount(materialdata);
    }

    /// <summary>
    /// Same rule as the car entry: 100 means no discount, so price 200 at 75 shows 150 and moves
    /// the buy box to x = -36.
    /// </summary>
    public void SetDiscount(MaterialData materialdata)
    {
        discountIcon.SetActive(materialdata.discount != 100);
        lineation.SetActive(materialdata.discount != 100);
        if (materialdata.discount != 100)
        {
            buycarbox.transform.localPosition = new Vector3(-36, 0, 0);

            int disprice = (int)(materialdata.price * materialdata.discount / 100.0f);
            lbldiscount.text = string.Format("{0}", disprice);
        }
        else
        {
            lbldiscount.text = string.Empty;
            buycarbox.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
}
