/*
 * Builds the cumulative recharge activity panel. Init loads every daily charge tier and hands each
 * non-null tier, with the server's charge state, to an ActiTotalrewardItem row in the grid. It
 * then fills the date range, description and title if the activity row exists. Rows reuse the
 * grid's existing children and are cloned from its first child when there are too few.
 */
using UnityEngine;
using System;

public class ActiTotalrechargeItem : MonoBehaviour
{

    [SerializeField]
    private UILabel lblActivitycontent;
    [SerializeField]
    private UILabel lblActivitydate;

    [SerializeField]
    private UIGrid ItemGrid;
 

    /// <summary>
    /// All tiers from the table, reloaded on every Init before SetRewardList reads them.
    /// </summary>
    Dailycharge[] dailycharges;

   

    public void Init(ZalviTix.s2c_daily_charge _s2c_daily_charge)
    {
        dailycharges = SingletonTable<DailychargeManager>.Instance.GetAllItem();
        SetRewardList(_s2c_daily_charge);

        ActivityData actdata = SingletonTable<ActivityDataManager>.Instance.GetItem((int)ActivityDataType.ActivityDataType_DailyCharge);
        // Unlike the other activity panels, a missing row here only skips the header text.
        if (actdata != null)
        {
            lblActivitydate.text = string.Format("{0}----{1}", actdata.begin,actdata.end);
            lblActivitycontent.text = string.Format("{0}", actdata.dscr);
            UISingleton<ActivityCtrl>.Instance.SetActiveTitle(actdata.name);
        }

    }


    void SetRewardList(ZalviTix.s2c_daily_charge _s2c_daily_charge)
    {

        // The grid must already hold at least one child; it is the template cloned for extra rows.
        GameObject target = ItemGrid.transform.GetChild(0).gameObject;
        // pos advances only for non-null tiers, so null entries leave no empty rows; children past
        // the final pos are not touched.
        int pos = 0;

        for (int i = 0; i < dailycharges.Length; i++)
        {
            Dailycharge dcharge = dailycharges[i];
            if (dcharge == null)
                continue;

            GameObject itemObj = null;


            if (ItemGrid.transform.childCount > pos)
            {
                itemObj = ItemGrid.transform.GetChild(pos).gameObject;
            }
            else
            {
                itemObj = UnityEngine.Object.Instantiate(target);
                itemObj.transform.SetMountPoint(ItemGrid.transform);
            }
            if (!itemObj.activeInHierarchy)
                itemObj.SetActive(true);

            ActiTotalrewardItem tcitem = itemObj.GetComponent<ActiTotalrewardItem>();
            tcitem.Init(dailycharges[i], _s2c_daily_charge);
            pos++;
          
        }

        ItemGrid.Reposition();


    }


}
