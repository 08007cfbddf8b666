/*
 * Shop entry for a raw material. Init stores the MaterialData and fills name, icon, price,
 * currency icon, owned count and discount. A click reports the material id and selection icon
 * through OnSelectedCallBack. It then opens the shop's batch-buy box and initialises it with this
 * material.
 */
using UnityEngine;
using System;
/// <summary>
/// 小车界面-材料界面-单个Item
/// </summary>
public class Shopmaterialsitem : MonoBehaviour 
{
    /// <summary>
    /// Receives the material id and this entry's SelectedIcon; when null, a click only opens the
    /// batch box.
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

    [SerializeField]
    private GameObject buycarbox;

    [SerializeField]
    private GameObject discountIcon;
    [SerializeField]
    private GameObject lineation;
    [SerializeField]
    private UILabel lbldiscount;

    private MaterialData m_materialData;
    int Id;

    void Update()
    {
    }

    public void Init(MaterialData materialdata)
    {
        UIEventListener.Get(this.gameObject).onClick = OnSelectedItem;
        Id = materialdata.id;
        m_materialData = materialdata;
        SetUI(materialdata);
        SetDiscount(materialdata); 
    }

    void OnSelectedItem(GameObject go)
    {
        if (OnSelectedCallBack != null)
        {
            OnSelectedCallBack(Id, SelectedIcon);
        }
        // SetBatchBuyBox(true) runs before m_BatchBuyBox.Init, so the box is opened first and then
        // loaded with this material.
        UISingleton<CarsShopCtrl>.Instance.SetBatchBuyBox(true);
        UISingleton<CarsShopCtrl>.Instance.m_UICarsShopView.m_BatchBuyBox.Init(m_materialData);
    }

    void SetUI(MaterialData materialdata)
    {
        SelectedIcon.SetActive(false);
        // The owned count is read when the entry is filled; this class does not update it again
        // until the next Init.
        int count = CoreGame.Instance.ClientPlayerInstance.GetSingleMaterialCount(materialdata.id);
        lblname.text = string.Format("{0}", materialdata.name);
        itemicon.spriteName = materialdata.icon;
        lblcount.text = string.Format("{0}", materialdata.price);
        goldicon.SetActive(materialdata.token == 0);
        gemicon.SetActive(materialdata.token == 1);
        lblcurrentcount.text = string.Format("{0}", count);
    }

    /// <summary>
    /// Percent discount with 100 as full price; e.g. price 15 at 90 gives 13.5, which the cast
    /// shows as 13.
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
