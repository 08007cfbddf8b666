/*
 * Shows queued pop-up messages in one of two panels. One panel has no buttons and fades out by
 * itself; the other has an OK button and an optional cancel button. SetUI picks the panel and
 * fills its label, and button clicks become dispatcher events. Closing either panel asks
 * MessageCtrl to dequeue the next message.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIMessageView : UIWindowViewBase
{

    [SerializeField]
    private GameObject OKbtn;
    [SerializeField]
    private GameObject Cancelbtn;


    [SerializeField]
    private UILabel lblMessageEmptybtn;
    [SerializeField]
    private UILabel lblMessageHavebtn;

    [SerializeField]
    private GameObject Emptybtnmessage;
    [SerializeField]
    private GameObject Havebtnmessage;

    [SerializeField]
    private UIGrid functionbtnGrid;



    /// <summary>
    /// The label chosen by the last SetUI call; it is cleared on destroy.
    /// </summary>
    private UILabel targetlblMessage;
    /// <summary>
    /// Called when the get button click.
    /// </summary>
    /// <param name="go">Go.</param>
    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
        // Buttons are matched by object name, ignoring case, so each button needs a distinct name.
        if (OKbtn != null && go.name.Equals(OKbtn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMessageView_OKbtn");
        }
        else if (Cancelbtn != null && go.name.Equals(Cancelbtn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMessageView_Cancelbtn");
        }
    }


    /// <summary>
    /// Sets the UI.
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="type">Type.</param>
    public void SetUI(string message, UIMessageType type = UIMessageType.none)
    {
        // Type none uses the fading panel and every other type uses the button panel. Types other
        // than OKBtn and Ok_CanelBtn leave the cancel button as it last was.
        switch (type)
        {
            case UIMessageType.none :
                Emptybtnmessage.SetActive(true);
                StartCoroutine(OnPlayTweenAplha());
                targetlblMessage = lblMessageEmptybtn;
                break;
            default :
                Havebtnmessage.SetActive(true);
                targetlblMessage = lblMessageHavebtn;
                if(type == UIMessageType.OKBtn)
                {
                    SetCancelbtn(false);
                }
                else if (type == UIMessageType.Ok_CanelBtn)
                {
                    SetCancelbtn(true);
                }
                break;
        }

        targetlblMessage.text = string.Format("{0}",message);
    }
    /// <summary>
    /// Closes the message view without buttons.
    /// </summary>
    public void CloseNoneView()
    {
        // The active check turns a second close into a no-op, so each shown message dequeues only
        // once.
        if (Emptybtnmessage.activeInHierarchy == true)
        {
            Emptybtnmessage.SetActive(false);
            UISingleton<MessageCtrl>.Instance.OnDequeue();
        }
    }

    public void CloseOk_Canel()
    {
        if (Havebtnmessage.activeInHierarchy == true)
        {
            Havebtnmessage.SetActive(false);
            UISingleton<MessageCtrl>.Instance.OnDequeue();
        }
    }

    /// <summary>
    /// Sets the cancelbtn.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    void SetCancelbtn(bool active)
    {
        this.Cancelbtn.SetActive(active);
        // The grid is repositioned to lay the buttons out again after the cancel button appears or
        // disappears.
        this.functionbtnGrid.Reposition();
    }

    /// <summary>
    /// Rewinds the fade and waits 0.2 s so the message shows at full alpha, then plays the fade.
    /// When the fade finishes, CloseNoneView hides the panel and advances the queue.
    /// </summary>
    IEnumerator OnPlayTweenAplha()
    {
        TweenAlpha alpha = Emptybtnmessage.GetComponent<TweenAlpha>();
        EventDelegate.Add(alpha.onFinished, () =>
        {
            CloseNoneView();
        });
        alpha.ResetToBeginning();
        yield return new WaitForSeconds(0.2f);
        alpha.PlayForward();
    }

    /// <summary>
    /// Befores the on destroy.
    /// </summary>
    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        targetlblMessage = null;
        // Tells MessageCtrl that the view is gone.
        UISingleton<MessageCtrl>.Instance.SetEmpty();
    }

    protected override void OnOpen()
    {
        
    }
}
