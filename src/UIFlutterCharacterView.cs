/*
 * Shows short floating text messages. Each message clones a template label, plays the clone's
 * alpha and position tweens, and hides the clone when the position tween ends. At most 20 clones
 * are created, after which hidden clones are reused. When a clone finishes while the controller's
 * bClose flag is set, the window closes itself.
 */
using UnityEngine;

public class UIFlutterCharacterView : UIWindowViewBase
{
    [SerializeField]UILabel lblCharacter;

    /// <summary>
    /// Counts the messages shown. While it is below the pool size it is also the index of the next
    /// empty pool slot.
    /// </summary>
    private int index;

    private GameObject[] lblobjs = new GameObject[20];
    public UIFlutterCharacterView()
    {
        
    }

    protected override void OnOpen()
    {
        
    }

    private GameObject GetHideObj()
    {
        for (int i = 0; i < lblobjs.Length; i++)
        {
            if (!lblobjs[i].activeInHierarchy)
            {
                return lblobjs[i];
            }
        }
        return null;
    }

    public void OnPlayFlutter(string message)
    {
         GameObject lblobj = null;
         // The first 20 messages each create a clone. Later messages reuse an inactive clone, and
         // if all 20 are still active the message is dropped.
         if (index < lblobjs.Length)
         {
             lblobj = GameObject.Instantiate(lblCharacter.gameObject);
             lblobj.transform.SetMountPoint(lblCharacter.gameObject.transform.parent);
             lblobjs[index] = lblobj;
         }
         else
         {
             lblobj = GetHideObj();
         }
                
         if (null == lblobj)
         {
             return;
         }

         if (!lblobj.activeInHierarchy)
         {
             lblobj.SetActive(true);
         }
         OnPlayTween(lblobj);
         SetUI(lblobj, message);
         index++;
    }

    private void SetUI(GameObject lblobj,string message)
    {
        lblobj.GetComponent<UILabel>().text = string.Format("{0}", message);
    }


    private void OnPlayTween(GameObject lblobj)
    {
        TweenAlpha TA = lblobj.GetComponent<TweenAlpha>();
        TweenPosition TP = lblobj.GetComponent<TweenPosition>();

        TA.ResetToBeginning();
        TA.PlayForward();

        // When the position tween finishes, the clone is hidden and the window may close.
        EventDelegate.Add(TP.onFinished, delegate() 
        {
            OnClose(lblobj);
        });
        TP.ResetToBeginning();
        TP.PlayForward();
    }

    private void OnClose(GameObject lblobj)
    {
        if (lblobj.activeInHierarchy) // 隐藏msg字符 并且通知可以隐藏当前整个UI
        {
            lblobj.SetActive(false);
        }
        // The window closes only if the controller has set bClose. Otherwise the window stays open
        // for more messages.
        if (UISingleton<FlutterCharacterCtrl>.Instance.bClose)
        {
            this.Close();
        }
    }
}
