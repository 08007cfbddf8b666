/*
 * Shows a modal prompt whose visible section depends on a PromptboxType: a purchase confirmation,
 * a diamond or gold shortage, or a rank-promotion notice. InitType chooses the section, and
 * OnGetBtnClick forwards clicks on the named buttons as UIDispatcher events. The promotion case
 * also starts a two-second coroutine that closes the window through CloseSecondLevelUI. On destroy
 * the view tells PromptboxCtrl through its BeforeOnDestroy.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIPromptboxView : UIWindowViewBase
{
   [SerializeField]
   GameObject diamondNoEnough;
   [SerializeField]
   GameObject goldNoEnough;
   [SerializeField]
   GameObject buySure;
   [SerializeField]
   GameObject DanPromote;

   [SerializeField]
   GameObject result;
   [SerializeField]
   GameObject Btn_goldadvertisement;
   [SerializeField]
   GameObject Btn_goldexchange;
   [SerializeField]
   GameObject Btn_diamondadvertisement;
   [SerializeField]
   GameObject Btn_diamondexchange;
   [SerializeField]
	public GameObject Btn_Surebuy;
   [SerializeField]
	public GameObject Btn_undo;
   [SerializeField]
   GameObject Btn_PromptboxBg;
   [SerializeField]
   GameObject Btn_PromPtBoxExit;

   [SerializeField]
   UISprite sp_duanicon;
   [SerializeField]
   UILabel lb_Duan;


    protected override void OnStart()
    {
        base.OnStart();
        // Registers the prompt with the guidance manager under the prompt panel's asset id.
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIPromptboxpanel, this);
    }

    protected override void OnGetBtnClick(UnityEngine.GameObject go)
    {
        base.OnGetBtnClick(go);
        // Buttons are matched by name, case-insensitively, and the first match wins. The event
        // strings mix the prefixes UIPromptboxpanel_, UIPromptboxView_ and UIPromptboxview_, and
        // each one is dispatched exactly as written.
        if (Btn_goldadvertisement != null && go.name.Equals(Btn_goldadvertisement.name, System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPromptboxpanel_Btn_goldadvertisement");
        }
        else if (Btn_goldexchange != null && go.name.Equals(Btn_goldexchange.name, System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPromptboxpanel_Btn_goldexchange");
        }
        else if (Btn_diamondadvertisement != null && go.name.Equals(Btn_diamondadvertisement.name, System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPromptboxView_Btn_diamondadvertisement");
        }
        else if (Btn_diamondexchange != null && go.name.Equals(Btn_diamondexchange.name, System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPromptboxview_Btn_diamondexchange");
        }
        else if (Btn_Surebuy != null && go.name.Equals(Btn_Surebuy.name, System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPromptboxView_Btn_Surebuy");
        }
        else if(Btn_undo != null && go.name.Equals(Btn_undo.name,System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPromptboxview_Btn_exit");
        }
        else if (Btn_PromptboxBg != null && go.name.Equals(Btn_PromptboxBg.name, System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPromptboxpanel_Btn_PromptboxBg");
        }
        else if (Btn_PromPtBoxExit != null && go.name.Equals(Btn_PromPtBoxExit.name, System.StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIPromptboxpanel_Btn_PromPtBoxExit");
        }
    }


    public void InitType(PromptboxType _promptboxType,Fractionposition duan = null)
    {
        // These six purchase types share the confirmation layout. A type that appears in none of
        // the branches leaves every section as it was.
        if (_promptboxType == PromptboxType.BuyWeekCard
            || _promptboxType == PromptboxType.Carbutsure
            || _promptboxType == PromptboxType.Goldbutsure
            || _promptboxType == PromptboxType.PartsShop
            || _promptboxType == PromptboxType.Material
            || _promptboxType == PromptboxType.Component)
        {
            result.SetActive(true);
            diamondNoEnough.SetActive(false);
            goldNoEnough.SetActive(false);
            buySure.SetActive(true);
            DanPromote.gameObject.SetActive(false);
        }
        else if (_promptboxType == PromptboxType.diamond)
        {
            // Diamond shortage shows only the diamond section inside the result area.
            result.SetActive(true);
            diamondNoEnough.SetActive(true);
            goldNoEnough.SetActive(false);
            buySure.SetActive(false);
            DanPromote.gameObject.SetActive(false);
        }
        else if (_promptboxType == PromptboxType.gold)
        {
            result.SetActive(true);
            diamondNoEnough.SetActive(false);
            goldNoEnough.SetActive(true);
            buySure.SetActive(false);
            DanPromote.gameObject.SetActive(false);
        }
        else if(_promptboxType == PromptboxType.DanPromote)
        {
            // Promotion hides the result area and schedules the auto-close. When duan is null, the
            // icon and label keep whatever they showed before.
            DanPromote.gameObject.SetActive(true);
            result.SetActive(false);
            Buysuccess();
            if(duan != null)
            {
                sp_duanicon.spriteName = duan.resnameda;
                lb_Duan.text = duan.position;
            } 
        }

    }

    public void Buysuccess()
    {
        // The close runs two seconds later as a coroutine. Unity stops the coroutine if this
        // object is deactivated or destroyed first, and then the close never fires.
        StartCoroutine(closEnumerable(2f));
    }
    private IEnumerator closEnumerable(float time)
    {
        yield return new WaitForSeconds(time);
        // Runs only after the wait has finished.
        CloseSecondLevelUI();
    }

	protected override void OnOpen()
	{

	}

    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        // Calls the controller's cleanup after the base teardown.
        UISingleton<PromptboxCtrl>.Instance.BeforeOnDestroy();
    }
}
