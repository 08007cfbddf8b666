/*
 * Fills the market discount activity panel from its activity table row and gives it two buttons,
 * one opening the car shop window and one opening the parts shop window.
 */
using UnityEngine;

public class ActiShopDiscountItem : MonoBehaviour
{
    [SerializeField]
    private UILabel lblActivitydate;
    [SerializeField]
    private UILabel lblActivitycontent;
    [SerializeField]
    private GameObject gotocarshopBtn;
    [SerializeField]
    private GameObject gotofashionBtn;

    public void Init()
    {
        // A missing row for this id would make SetUI throw, since it reads the fields unchecked.
        ActivityData actdata = SingletonTable<ActivityDataManager>.Instance.GetItem((int)ActivityDataType.ActivityDataType_MarketDiscount);
        SetUI(actdata);
        // Each button gets its own handler, and calling Init again replaces them rather than
        // adding more.
        UIEventListener.Get(gotocarshopBtn).onClick = OnGotocarshop;
        UIEventListener.Get(gotofashionBtn).onClick = OnGotoFashion;
    }

    void OnGotoFashion(GameObject go)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPartsShopView);
    }

    void OnGotocarshop(GameObject go)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarsShopView);
    }

    void SetUI(ActivityData data)
    {
        lblActivitydate.text = string.Format("{0}----{1}", data.begin, data.end);
        lblActivitycontent.text = string.Format("{0}", data.dscr);
        UISingleton<ActivityCtrl>.Instance.SetActiveTitle(data.name);
    }
}
