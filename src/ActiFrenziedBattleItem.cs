/*
 * Fills the special-day task activity panel from its activity table row; its button sends a task
 * update request instead of opening a window.
 */
using UnityEngine;
using ZalviTix;

public class ActiFrenziedBattleItem : MonoBehaviour 
{

    [SerializeField]
    private UILabel lblActivitydate;
    [SerializeField]
    private UILabel lblActivitycontent;
    [SerializeField]
    private GameObject gotoBtn;

    public void Init()
    {
        // The row must exist, because SetUI dereferences it without a check.
        ActivityData actdata = SingletonTable<ActivityDataManager>.Instance.GetItem((int)ActivityDataType.ActivityDataType_SpecialDayTask);
        SetUI(actdata);
        UIEventListener.Get(gotoBtn).onClick = OnGoto;
    }

    void OnGoto(GameObject go)
    {
        NetRequest.Send_UpdateTask();
    }

    void SetUI(ActivityData data)
    {
        // Dates appear as begin----end, each shown exactly as stored in the table.
        lblActivitydate.text = string.Format("{0}----{1}", data.begin,data.end);
        lblActivitycontent.text = string.Format("{0}", data.dscr);
        UISingleton<ActivityCtrl>.Instance.SetActiveTitle(data.name);
    }
}
