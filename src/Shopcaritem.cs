/*
 * Shop entry for one car. Init wires the click, and SetUI fills name, icon, price and currency
 * icon, then chooses between the buy box, a name box and the owned marker. SetDiscount then shows
 * a reduced price whenever the discount is not 100. A click reports the entry's shop id through
 * OnSelectedCallBack. That callback has to be assigned before Init, because SetUI invokes it
 * directly for the shop's current car.
 */
using UnityEngine;
using System;

/// <summary>
/// 我的配件系统中的怼怼车资源Item
/// </summary>
public class Shopcaritem : MonoBehaviour 
{
    /// <summary>
    /// 当前这个Item选中回调
    /// </summary>
    public Action<int> OnSelectedCallBack;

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

    /// <summary>
    /// 已购买图标
    /// </summary>
    [SerializeField]
    private GameObject areadybuyicon;
    /// <summary>
    /// 选中切换图标
    /// </summary>
    [SerializeField]
	public GameObject SelectedIcon;

    [SerializeField]
    private GameObject buycarbox;
    [SerializeField]
    private UILabel lblactivebox;

    [SerializeField]
    private GameObject discountIcon;
    [SerializeField]
    private GameObject lineation;
    [SerializeField]
    private UILabel lbldiscount;

    /// <summary>
    /// The shop row id (data.id), not the car id; this is what the callback receives.
    /// </summary>
    int Id;

    // Update is called once per frame
    void Update()
    {
    }
    public void Init(OwnCarShop carshop)
    {
        UIEventListener.Get(this.gameObject).onClick = OnSelectedItem;
        SetUI(carshop);
        SetDiscount(carshop.data);
    }

    /// <summary>
    /// 选中这个物体
    /// </summary>
    /// <param name="go"></param>
	/// <remarks>
	/// 任何Button按钮进行监听回调的时候，都必须那个传入的参数
	/// </remarks>
    void OnSelectedItem(GameObject go)
    {
        if (OnSelectedCallBack != null)
        {
            OnSelectedCallBack(Id);
        }
    }

    /// <summary>
    /// 更新ui
    /// </summary>
    void SetUI(OwnCarShop carshop)
    {
        // purchase 0 shows only the name box and 1 only the buy box; any other value hides both.
        lblactivebox.gameObject.SetActive(carshop.data.purchase == 0);
        buycarbox.SetActive(carshop.data.purchase == 1);

        if (carshop.data.purchase == 0)
        {
            lblactivebox.text = string.Format("{0}", carshop.data.name);
        }
        Id = carshop.data.id;

        BumperCarAttribute bumpercarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(carshop.data.carid);
        if (bumpercarAttribute != null)
        {
            lblname.text = string.Format("{0}", bumpercarAttribute.name);
            itemicon.spriteName = bumpercarAttribute.UIShowIcon;
            itemicon.MakePixelPerfect();
            // MakePixelPerfect sizes the sprite to its native size, and the scale then shrinks it
            // to 75%.
            itemicon.transform.localScale = Vector3.one * 3 / 4;
        }

        lblcount.text = string.Format("{0}", carshop.data.price);

        goldicon.SetActive(carshop.data.tokenType == 0);
        gemicon.SetActive(carshop.data.tokenType == 1);

        // A non-zero have hides the buy box whatever purchase says.
        if (carshop.have == 0)
        {
            areadybuyicon.SetActive(false);
        }
        else
        {
            areadybuyicon.SetActive(true);
            buycarbox.SetActive(false);
        }
        // Selects the entry matching CarsShopCtrl's current car as soon as it is filled.
        if (carshop.data.carid == UISingleton<CarsShopCtrl>.Instance.GetCurrCarId())
        {
            OnSelectedCallBack(Id);
        }
    }

    /// <summary>
    /// The discount is a percentage where 100 means full price. Example: price 1000 at 80 shows 800
    /// and moves the buy box 36 units left; the cast truncates, so 999 at 85 gives 849.
    /// </summary>
    public void SetDiscount(CarShop data)
    {
        discountIcon.SetActive(data.discount != 100);
        lineation.SetActive(data.discount != 100);
        if (data.discount != 100)
        {
            buycarbox.transform.localPosition = new Vector3(-36, 0, 0);

            int disprice = (int)(data.price * data.discount / 100.0f);
            lbldiscount.text = string.Format("{0}", disprice);
        }
        else
        {
            lbldiscount.text = string.Empty;
            buycarbox.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
}
