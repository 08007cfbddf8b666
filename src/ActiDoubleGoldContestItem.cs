/*
 * Fills the double-gold match activity panel from its activity table row and makes its button open
 * the entertainment mode window.
 */
using UnityEngine;

public class ActiDoubleGoldContestItem : MonoBehaviour
{
    [SerializeField]
    private UILabel lblActivitydate;
    [SerializeField]
    private UILabel lblActivitycontent;
    [SerializeField]
    private GameObject gotoBtn;

    public void Init()
    {
        // SetUI reads the row's fields directly, so this id must have a row in the activity table.
        ActivityData actdata = SingletonTable<ActivityDataManager>.Instance.GetItem((int)ActivityDataType.ActivityDataType_DoubleGoldMatch);
        SetUI(actdata);
        // Calling Init again replaces the click handler instead of stacking a second one.
        UIEventListener.Get(gotoBtn).onClick = OnGoto;
    }

    void OnGoto(GameObject go)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIEntertainmentModeView);
    }

    void SetUI(ActivityData data)
    {
        lblActivitydate.text = string.Format("{0}----{1}", data.begin,data.end);
        lblActivitycontent.text = string.Format("{0}", data.dscr);
        UISingleton<ActivityCtrl>.Instance.SetActiveTitle(data.name);
    }
}
