/*
 * Controls the mail prompt box. SetData stores a type and a mail, which GetUIWindowViewBase passes
 * to the view once OpenView's window is ready, so SetData must be called first. Receiving a mail
 * sends operation 1 only when the mail has rewards. During quick collection, MailCtrl fills
 * maildatalist and advances nextcount, and each confirm sends the mail at nextcount and advances
 * it again until the list is used up.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 邮箱提示框
/// </summary>
public class MailPromptboxCtrl : UISingleton<MailPromptboxCtrl>, ISystemCtrl
{
    public UIMailPromptboxView m_UIMailPromptboxView;
    private maildata _maildata;
    private int _type;
    public bool isQuickcollection;
    public List<maildata> maildatalist;
    /// <summary>
    /// Index of the next mail to send from maildatalist; it starts at 0 and is reset to 0 when a
    /// quick collection ends.
    /// </summary>
    private int nextcount;
    public MailPromptboxCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMailPromptboxView_Btn_Receive", ReceiveClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMailPromptboxView_Btn_confirm", confirmClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMailPromptboxView_Btn_Back", BackClick);
    }

    void BackClick(object[] p)
    {
        m_UIMailPromptboxView.CloseSecondLevelUI();
    }

    void confirmClick(object[] p)
    {
        m_UIMailPromptboxView.CloseSecondLevelUI();
        if (isQuickcollection)
        {
            // Example with 3 mails: MailCtrl sent mail 0 and set nextcount to 1. The first two
            // confirms send mails 1 and 2, and the third confirm, with nextcount at 3, ends the
            // chain.
            if (nextcount > maildatalist.Count - 1)
            {
                nextcount = 0;
                maildatalist = null;
                isQuickcollection = false;
            }
            else
            {
                ZalviTix.NetRequest.Send_MailOperation(1, maildatalist[nextcount].id);
                OnRewardItem(maildatalist[nextcount]);
                Setnextcount();
            }
        }
    }
    public void OnRewardItem(maildata data)
    {
    }
    void ReceiveClick(object[] p)
    {
        // Both paths report the mail and close the box; only a mail with rewards is also sent to
        // the server.
        if (_maildata.rewards == null || _maildata.rewards.Length == 0)
        {
            OnRewardItem(_maildata);
            m_UIMailPromptboxView.CloseSecondLevelUI();
            return;
        }
        OnRewardItem(_maildata);
        m_UIMailPromptboxView.CloseSecondLevelUI();
        ZalviTix.NetRequest.Send_MailOperation(1, _maildata.id);
    }

    public override void Dispose()
    {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMailPromptboxView_Btn_Receive", ReceiveClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMailPromptboxView_Btn_confirm", confirmClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMailPromptboxView_Btn_Back", BackClick);
    }

    public void Setnextcount()
    {
        nextcount = nextcount + 1;
    }

    public void SetData(int type, maildata maildata)
    {
        _maildata = maildata;
        _type = type;
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    public void GetUIWindowViewBase(GameObject obj)
    {
        m_UIMailPromptboxView = obj.GetComponent<UIMailPromptboxView>();
        m_UIMailPromptboxView.SetType(_type, _maildata);
    }
}
