/*
 * Shows one of two confirmation panels, ExitGame or ExitBureau, chosen by InitType. Clicks on each
 * panel's confirm and cancel buttons are turned into UI dispatcher events.
 */
using ZalviTix;
using System;
using UnityEngine;

public class UIExitPromptboxView : UIWindowViewBase
{
    [SerializeField] GameObject ExitGame;
    [SerializeField] GameObject ExitBureau;
    [SerializeField] GameObject Btn_ExitGame;
    [SerializeField] GameObject Btn_NoExitGame;
    [SerializeField] GameObject Btn_ExitBureau;
    [SerializeField] GameObject Btn_NoExitBureau;
    public UIExitPromptboxView()
    {

    }
    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
        // Buttons are matched by name, ignoring case. The event strings use the UIPromptboxView
        // prefix rather than this class's name, so listeners must subscribe under that prefix.
        if (null != Btn_ExitGame && go.name.Equals(Btn_ExitGame.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPromptboxView_Btn_ExitGame");
        }
        else if (null != Btn_NoExitGame && go.name.Equals(Btn_NoExitGame.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPromptboxView_Btn_NoExitGame");
        }
        else if (null != Btn_ExitBureau && go.name.Equals(Btn_ExitBureau.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPromptboxView_Btn_ExitBureau");
        }
        else if (null != Btn_NoExitBureau && go.name.Equals(Btn_NoExitBureau.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPromptboxView_Btn_NoExitBureau");
        }

    }
    public void InitType(int type)
    {
        // Type 0 shows ExitGame and type 1 shows ExitBureau. Any other value leaves both panels as
        // they were.
        if (type == 0)
        {
            ExitGame.SetActive(true);
            ExitBureau.SetActive(false);
        }
        else if (type == 1)
        {
            ExitGame.SetActive(false);
            ExitBureau.SetActive(true);
        }
    }

    protected override void OnOpen()
    {
        
    }

    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
    }
}
