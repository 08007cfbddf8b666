/*
 * Turns clicks on the two match buttons into dispatcher events by comparing the clicked object's
 * name with each button's name, ignoring case.
 */
using System;
using UnityEngine;

/// <summary>
/// Match choice window (UISelectMatchView): personal or team match.
/// </summary>
public class UISelectMatchView : UIWindowViewBase
{
    [SerializeField]
    private GameObject Btn_personal;
    [SerializeField]
    private GameObject Btn_team;

    protected override void OnOpen()
    {
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        // The base handler runs first for every click, and a button left unassigned is never
        // matched.
        base.OnGetBtnClick(go);
        if (Btn_personal != null && go.name.Equals(Btn_personal.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISelectMatchView_Btn_personal");
        }
        else if (Btn_team != null && go.name.Equals(Btn_team.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UISelectMatchView_Btn_team");
        }
    }
}
