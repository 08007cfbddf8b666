/*
 * Fills the medal exchange activity panel from its activity table row; its button opens the rank
 * list window preset to the badge shop type.
 */
using UnityEngine;

public class ActiLimitExchangeItem : MonoBehaviour 
{
    [SerializeField]
    private UILabel lblActivitydate;
    [SerializeField]
    private UILabel lblActivitycontent;
    [SerializeField]
    private GameObject gotoBtn;

    public void Init()
    {
        // GetItem must return a row here, because SetUI reads its fields without a null check.
        ActivityData actdata = SingletonTable<ActivityDataManager>.Instance.GetItem((int)ActivityDataType.ActivityDataType_MedalExchange);
        SetUI(actdata);
        UIEventListener.Get(gotoBtn).onClick = OnGoto;
    }

    void OnGoto(GameObject go)
    {
        // The list type is stored on the rank list controller before the window is opened, keeping
        // that order.
        UISingleton<RanklistCtrl>.Instance.SetRanklisttype(Ranklisttype.badgeshopbtn);

        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIRanklistView);
    }

    void SetUI(ActivityData data)
    {
        lblActivitydate.text = string.Format("{0}----{1}", data.begin, data.end);
        lblActivitycontent.text = string.Format("{0}", data.dscr);
        UISingleton<ActivityCtrl>.Instance.SetActiveTitle(data.name);
    }
}
