/*
 * Queues popup messages and shows them one at a time in a single shared message window. Each Show
 * overload resolves the text from the MessageInfo table, from the caller, or from both joined. It
 * queues the id in messageIds with its text in dicparams, may store a bool callback in
 * callbackdic, and calls OnDequeue when nothing is marked as showing. OnDequeue moves the next id
 * into currmessageId and msgparam and opens or refreshes the view. The OK and Cancel button events
 * run that id's callback with true or false and then close the dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageCtrl : UISingleton<MessageCtrl>, ISystemCtrl
{
    private struct MessageParam
    {
        public string message;
        public UIMessageType type;
        public MessageParam(string _message,UIMessageType _type)
        {
            message = _message;
            type = _type;
        }
    }
    /// <summary>
    /// Text and type the view reads when it is opened or refreshed. It is written by OnDequeue and
    /// by the direct Show(string, type).
    /// </summary>
    MessageParam msgparam;
    private UIMessageView m_UIMessageView;
    private Action<bool> OnClickOKBack;
    private Action<MessageParam> OnShowBack;
    /// <summary>
    /// Id of the message last taken from the queue. The OK and Cancel handlers look up its callback
    /// by this id.
    /// </summary>
    private int currmessageId;
    /// <summary>
    /// True when the next Show may display at once. OnDequeue clears it; SetEmpty or a missing view
    /// sets it again.
    /// </summary>
    private bool bFirsrParam;
    public MessageCtrl() : base()
    {
        bFirsrParam = true;
       DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMessageView_OKbtn", MessageOK);
       DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMessageView_Cancelbtn", MessageCancel);
    }

    /// <summary>
    /// Pending texts keyed by message id, kept in step with messageIds. An id is enqueued only when
    /// it is added here, so a repeated id keeps its first text and its single queue place while it
    /// is pending.
    /// </summary>
    private Dictionary<int, MessageParam> dicparams = new Dictionary<int, MessageParam>();
    private Queue<int> messageIds = new Queue<int>();
    /// <summary>
    /// One callback per message id. A later Show for the same id replaces it, even while the
    /// earlier message is still waiting.
    /// </summary>
    private Dictionary<int, Action<bool>> callbackdic = new Dictionary<int, Action<bool>>();

    void MessageCancel(object[] p)
    {
        // The callback is removed after one use, so a second click for the same id runs nothing.
        // The dialog is closed either way.
        if (callbackdic.ContainsKey(currmessageId))
        {
            Action<bool> tempaction = callbackdic[currmessageId];
            if (null != tempaction)
            {
                tempaction(false);
            }
            callbackdic.Remove(currmessageId);
        }
        m_UIMessageView.CloseOk_Canel();
    }

    void MessageOK(object[] p)
    {
        if (callbackdic.ContainsKey(currmessageId))
        {
            Action<bool> tempaction = callbackdic[currmessageId];
            if (null != tempaction)
            {
                tempaction(true);
            }
            callbackdic.Remove(currmessageId);
        }
        m_UIMessageView.CloseOk_Canel();        
    }

    public void OpenView(UIASSETS_ID type)
    {
        // Without the center container nothing opens, but OnDequeue still clears bFirsrParam
        // afterwards.
        if (null == UISceneViewBase.Insance.Container_Center)
        {
            return;
        }
        if (null == m_UIMessageView)//当m_oUIMessageView被其它脚本销毁时自动创建
        {
            UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
        }
        else
        {
            // An existing view is reused and just given the new text, so only one message window
            // is live at a time.
            m_UIMessageView.SetUI(msgparam.message, msgparam.type);
        }
    }


    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UIMessageView = obj.GetComponent<UIMessageView>();
        m_UIMessageView.SetUI(msgparam.message, msgparam.type);
    }

    /// <summary>
    /// Puts the caller's string in front of the table text for messageId. A null string uses the
    /// table text alone, and an id missing from the table only logs an error.
    /// </summary>
    public void Show(string message, int messageId,UIMessageType type = UIMessageType.none)
    {
        MessageInfo tempMessageInfo = SingletonTable<MessageInfoManager>.Instance.GetItem(messageId);


        if (tempMessageInfo != null)
        {
            if (null != message)
            {
                string _message = message + tempMessageInfo.Message;
                MessageParam _msgparam = new MessageParam(_message, type);
                if (!dicparams.ContainsKey(messageId))
                {
                    messageIds.Enqueue(messageId);
                    dicparams.Add(messageId, _msgparam);
                }
                // A destroyed or never-opened view means nothing is on screen, so the queue is
                // drained at once instead of waiting.
                if (null == m_UIMessageView)
                {
                    bFirsrParam = true;
                }

                if (bFirsrParam)
                {
                    OnDequeue();
                }
            }
            else
            {
                MessageParam _msgparam = new MessageParam(tempMessageInfo.Message, type);

                if (!dicparams.ContainsKey(messageId))
                {
                    messageIds.Enqueue(messageId);
                    dicparams.Add(messageId, _msgparam);
                }
                
                if (null == m_UIMessageView)
                {
                    bFirsrParam = true;
                }

                if (bFirsrParam)
                {
                    OnDequeue();
                }
            }
        }
        else
        {
            ClientLog.Instance.LogError("messageId is null.................");
        }
    }

    /// <summary>
    /// The callback is stored or replaced before queueing, so the newest callback wins even when
    /// the id was already waiting.
    /// </summary>
    public void Show(int messageId, Action<bool> onClickOKBack, UIMessageType type = UIMessageType.none)
    {
        MessageInfo tempMessageInfo = SingletonTable<MessageInfoManager>.Instance.GetItem(messageId);
        if (tempMessageInfo != null)
        {
            if (!callbackdic.ContainsKey(messageId))
            {
                callbackdic.Add(messageId, onClickOKBack);
            }
            else
            {
                callbackdic[messageId] = onClickOKBack;
            }
            MessageParam _msgparam = new MessageParam(tempMessageInfo.Message, type);
            if (!dicparams.ContainsKey(messageId))
            {
                messageIds.Enqueue(messageId);
                dicparams.Add(messageId, _msgparam);
            }
            
            if (null == m_UIMessageView)
            {
                bFirsrParam = true;
            }

            if (bFirsrParam)
            {
                OnDequeue();
            }

        }
        else
        {
            ClientLog.Instance.LogError("messageId is null.................");
        }
    }

    /// <summary>
    /// Takes the text from the caller and skips the table, so these ids need not exist in
    /// MessageInfo. A null text only logs an error and registers nothing.
    /// </summary>
    public void Show(int messageId, string message, Action<bool> onClickOKBack, UIMessageType type = UIMessageType.none)
    {
        if (null != message)
        {
            if (!callbackdic.ContainsKey(messageId))
            {
                callbackdic.Add(messageId, onClickOKBack);
            }
            else
            {
                callbackdic[messageId] = onClickOKBack;
            }
            MessageParam _msgparam = new MessageParam(message, type);
            if (!dicparams.ContainsKey(messageId))
            {
                messageIds.Enqueue(messageId);
                dicparams.Add(messageId, _msgparam);
            }

            if (null == m_UIMessageView)
            {
                bFirsrParam = true;
            }

            if (bFirsrParam)
            {
                OnDequeue();
            }

        }
        else
        {
            ClientLog.Instance.LogError("messageId is null.................");
        }
    }

    public void Show(int messageId, UIMessageType type = UIMessageType.none)
    {
        MessageInfo tempMessageInfo = SingletonTable<MessageInfoManager>.Instance.GetItem(messageId);
        if (tempMessageInfo != null)
        {
            MessageParam _msgparam = new MessageParam(tempMessageInfo.Message, type);
            if (!dicparams.ContainsKey(messageId))
            {
                messageIds.Enqueue(messageId);
                dicparams.Add(messageId, _msgparam);
            }
            
            if (null == m_UIMessageView)
            {
                bFirsrParam = true;
            }

            if (bFirsrParam)
            {
                OnDequeue();
            }

        }
        else
        {
            ClientLog.Instance.LogError("messageId is null.................");
        }
    }

    /// <summary>
    /// Bypasses the queue, ids and callbacks. The text replaces whatever the view shows, and
    /// currmessageId is left unchanged.
    /// </summary>
    public void Show(string message, UIMessageType type = UIMessageType.none)
    {
        msgparam = new MessageParam(message, type);
        OpenView(UIASSETS_ID.UIMessageView);
    }

    public void OnDequeue()
    {
        // An empty pending set means nothing is left to show. All queue state is reset so the next
        // Show displays immediately.
        if (dicparams.Count == 0) {
            SetEmpty();
            return;
        }
        // The queue cannot be empty here, because messageIds and dicparams are filled, drained and
        // cleared together.
        int messageId = messageIds.Dequeue();
        currmessageId = messageId;
        if (dicparams.ContainsKey(messageId))
        {
            msgparam = dicparams[messageId];
            dicparams.Remove(messageId);
        }
        OpenView(UIASSETS_ID.UIMessageView);
        // Cleared after opening, so later Show calls only queue until something sets the flag
        // again.
        bFirsrParam = false;
    }

    public override void Dispose()
    {
        base.Dispose();

        // Removes the two button listeners added in the constructor.
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMessageView_OKbtn", MessageOK);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMessageView_Cancelbtn", MessageCancel);
    }

    /// <summary>
    /// Drops every pending message and marks the window free. Entries in callbackdic are left in
    /// place.
    /// </summary>
    public void SetEmpty()
    {
        OnClickOKBack = null;
        bFirsrParam = true;
        dicparams.Clear();
        messageIds.Clear();
    }
}
