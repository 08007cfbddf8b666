using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Career lineup window (UILineupAdjustmentView): the player's cars (myItems, buttons), the
/// three lineup slots and the confirm button.
/// </summary>
public class UILineupAdjustmentView : UIWindowViewBase
{
    /// <summary>
    /// One button a car; the label shows its name and marks the cars in the lineup.
    /// </summary>
    public List<UILabel> myItems;
    public List<UILabel> slots;
    [SerializeField]
    private GameObject Btn_confirm;

    /// <summary>
    /// The index of the car last clicked, read by LineupAdjustmentCtrl.
    /// </summary>
    [HideInInspector]
    public int ClickedIndex = -1;

    protected override void OnOpen()
    {
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
        if (Btn_confirm != null && go.name.Equals(Btn_confirm.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UILineupAdjustmentView_Btn_confirm");
            return;
        }
        for (int i = 0; i < myItems.Count; i++)
        {
            if (go == myItems[i].gameObject)
            {
                ClickedIndex = i;
                DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UILineupAdjustmentView_myItem");
                return;
            }
        }
    }

    public void SetMyItems(string[] names, bool[] inLineup)
    {
        for (int i = 0; i < myItems.Count; i++)
        {
            myItems[i].gameObject.SetActive(i < names.Length);
            if (i < names.Length)
            {
                myItems[i].text = inLineup[i] ? "[√] " + names[i] : names[i];
            }
        }
    }

    public void SetSlots(string[] names)
    {
        for (int i = 0; i < slots.Count && i < names.Length; i++)
        {
            slots[i].text = names[i];
        }
    }
}
