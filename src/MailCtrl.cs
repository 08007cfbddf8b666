/*
 * Keeps the mailbox window's data and its recycled list items in step. Opening the view registers
 * OnUpdateItem as the wrap content's item callback and passes MailLogic's mail list to Receive,
 * which sorts it by time and hands it to UpdateItemMail. UpdateItemMail rebuilds MailDic (all
 * mails), StayMailDic (mails carrying rewards) and mailItemDic (mail id to the pooled item showing
 * it), fills the first pooled items and sets the scroll range. Button events registered in the
 * constructor send mail operations to the server, and RemoveMailDic and UpdateMailDic keep the
 * dictionaries and the shown items current afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MailCtrl : UISingleton<MailCtrl>, ISystemCtrl
{
    public UIMailView m_UIMailView;
    public maildata currmaildata;
    /// <summary>
    /// Maps a mail id to the pooled item currently displaying it; only ids shown on a pooled item
    /// appear here.
    /// </summary>
    public Dictionary<int, mailItem> mailItemDic = new Dictionary<int, mailItem>();
    /// <summary>
    /// 全部邮件
    /// </summary>
    public Dictionary<int, maildata> MailDic = new Dictionary<int, maildata>();
    /// <summary>
    /// 仅有奖励状态的邮件
    /// </summary>
    public Dictionary<int,maildata> StayMailDic=new Dictionary<int,maildata>();

    /// <summary>
    /// Scratch list rebuilt from MailDic each time an item is recycled.
    /// </summary>
    private List<maildata> _maildataList = new List<maildata>();
    public MailCtrl()
    {
        // Both listeners stay registered until Dispose removes them.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMailView_Btn_Quickcollection", QuickcollectionClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMailView_Btn_delete", deleteClick);
    }

    /// <summary>
    /// 删除按钮
    /// </summary>
    /// <param name="p"></param>
    void deleteClick(object[] p)
    {
        // Checks run in order. No selection, state 0, and state 1 with rewards each show a message
        // and stop. A state 1 mail without rewards is sent as operation 2, and any other state
        // does nothing.
        if (currmaildata == null)
        {
            UISingleton<MessageCtrl>.Instance.Show(39, UIMessageType.none);
            return;
        }
        if (currmaildata.state == 0)
        {
            UISingleton<MessageCtrl>.Instance.Show(40, UIMessageType.none);
            return;
        }
        if (currmaildata.state == 1)
        {
            if (currmaildata.rewards != null && currmaildata.rewards.Length > 0)
            {
                UISingleton<MessageCtrl>.Instance.Show(41, UIMessageType.none);
                return;
            }
            ZalviTix.NetRequest.Send_MailOperation(2,currmaildata.id);
        }

     }
    /// <summary>
    /// 一键领取按钮
    /// </summary>
    /// <param name="p"></param>
    void QuickcollectionClick(object[] p)
    {
        // With more than one rewarded mail, a chain starts: the first mail is sent here, the list
        // is handed to MailPromptboxCtrl and its counter is advanced, and each confirm there sends
        // the next mail.
        List<maildata> list = StayMailDic.Values.ToList();
        if (list == null || list.Count == 0)
        {
            return;
        }
        if (list.Count > 1)
        {
            ZalviTix.NetRequest.Send_MailOperation(1, list[0].id);
            UISingleton<MailPromptboxCtrl>.Instance.maildatalist = list;
            UISingleton<MailPromptboxCtrl>.Instance.isQuickcollection = true;
            UISingleton<MailPromptboxCtrl>.Instance.Setnextcount();
        }
        else
        {
            ZalviTix.NetRequest.Send_MailOperation(1, list[0].id);
        }
        UISingleton<MailPromptboxCtrl>.Instance.OnRewardItem(list[0]);
    }
    public override void Dispose()
    {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMailView_Btn_Quickcollection", QuickcollectionClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMailView_Btn_delete", deleteClick);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    public void GetUIWindowViewBase(GameObject obj)
    {
        m_UIMailView = obj.GetComponent<UIMailView>();
        m_UIMailView.MailUIWrapContent.onInitializeItem = OnUpdateItem;

        Receive(MailLogic.Instance.GetMailLst().ToArray());
    }

    /// <summary>
    /// 按邮件时间从小到大排序
    /// </summary>
    /// <param name="playerinfo"></param>
    /// <returns></returns>
    private maildata[] sort(maildata[] playerinfo)
    {
        // Exchange sort over every pair (i, j). Swapping whenever element i is earlier than
        // element j leaves the array in ascending time order. It changes the passed array in place
        // and returns it, using n² comparisons.
        for (int i = 0; i < playerinfo.Length; i++)
        {
            for (int j = 0; j < playerinfo.Length; j++)
            {
                if (playerinfo[i].time < playerinfo[j].time)
                {
                    maildata temp = playerinfo[i];
                    playerinfo[i] = playerinfo[j];
                    playerinfo[j] = temp;
                }
            }
        }
        return playerinfo;
    }
    /// <summary>
    /// 接受邮件信息
    /// </summary>
    /// <param name="msg"></param>
    public void Receive(maildata[] msg)
    {
        UpdateItemMail(sort(msg));
    }
    /// <summary>
    /// 移除邮件字典中的数据
    /// </summary>
    /// <param name="id"></param>
    public void RemoveMailDic(int id)
    {
        if (MailDic.ContainsKey(id))
        {
            MailDic.Remove(id);
        }
        // The remaining mails are re-sorted and shown again, which also rebuilds MailDic from
        // them.
        UpdateItemMail(sort(MailDic.Values.ToArray()));

    }
    /// <summary>
    /// 更新邮件字典中的数据
    /// </summary>
    /// <param name="id"></param>
    public void UpdateMailDic(int id, maildata _maildata)
    {
        // Ids not already in MailDic are ignored, so this never adds a mail.
        if (MailDic.ContainsKey(id))
        {
            MailDic[id] = _maildata;
            // A mail in MailDic may have no item in mailItemDic yet; mails beyond the visible
            // pool are registered only when scrolled into view.
            if (mailItemDic.ContainsKey(id))
            {
                mailItemDic[id].Init(_maildata);
            }
        }
    }
    /// <summary>
    /// 更新邮件的ITEM显示
    /// </summary>
    /// <param name="_maildata"></param>
    private void UpdateItemMail(maildata[] _maildata)
    {

        // An empty list hides every pooled item, shows the no-mail label and clears the selection.
        if (_maildata == null || _maildata.Length == 0)
        {
            for (int i = 0; i < m_UIMailView.MailList.Count; i++)
            {
                m_UIMailView.MailList[i].gameObject.SetActive(false);
            }
            m_UIMailView.SetnomailLb(true);
            currmaildata = null;
        }
        else
        {
            m_UIMailView.SetnomailLb(false);
            m_UIMailView.MailUIWrapContent.SortAlphabetically();
            m_UIMailView.MailscrollView.ResetPosition();
            // All three dictionaries are replaced with new instances, so anything holding the old
            // instances stops seeing updates.
            if (MailDic != null)
            {                            
                MailDic.Clear();
                MailDic = null;
            }
            if (StayMailDic != null)
            {
                StayMailDic.Clear();
                StayMailDic = null;
            }
            StayMailDic = new Dictionary<int, maildata>();
            MailDic = new Dictionary<int, maildata>();
            for (int j = 0; j < _maildata.Length; j++)
            {
                // The earliest mail becomes the selection.
                if (j == 0)
                {
                    currmaildata = _maildata[j];
                }
                if (_maildata[j].rewards != null && _maildata[j].rewards.Length > 0)
                {
                    StayMailDic.Add(_maildata[j].id, _maildata[j]);
                }
                // For a duplicate id, MailDic keeps the first mail.
                if (!MailDic.ContainsKey(_maildata[j].id))
                {
                    MailDic.Add(_maildata[j].id, _maildata[j]);
                }
            }
            if (mailItemDic != null)
            {
                mailItemDic.Clear();
                mailItemDic = null;
            }
            mailItemDic = new Dictionary<int, mailItem>();
            // Only as many pooled items as there are mails are filled. For example, 3 mails and 8
            // items fill items 0 to 2 and hide items 3 to 7, while 20 mails fill all 8 items and
            // OnUpdateItem shows the rest while scrolling.
            if (_maildata.Length >= m_UIMailView.MailList.Count)
            {
                for (int i = 0; i < m_UIMailView.MailList.Count; i++)
                {
                    m_UIMailView.MailList[i].gameObject.SetActive(true);
                    m_UIMailView.MailList[i].Init(_maildata[i]);
                    if (!mailItemDic.ContainsKey(_maildata[i].id))
                    {
                        mailItemDic.Add(_maildata[i].id, m_UIMailView.MailList[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < _maildata.Length; i++)
                {
                    m_UIMailView.MailList[i].gameObject.SetActive(true);
                    m_UIMailView.MailList[i].Init(_maildata[i]);
                    if (!mailItemDic.ContainsKey(_maildata[i].id))
                    {
                        mailItemDic.Add(_maildata[i].id, m_UIMailView.MailList[i]);
                    }
                }
                for (int j = _maildata.Length; j < m_UIMailView.MailList.Count; j++)
                {
                    m_UIMailView.MailList[j].gameObject.SetActive(false);
                }
            }
            // The quick-collect button is enabled only when some mail has rewards.
            if (StayMailDic.Count <= 0)
            {
                m_UIMailView.SetQuickcollectionType(false);
            }
            else
            {
                m_UIMailView.SetQuickcollectionType(true);
            }
        }
        if (_maildata != null)
        {
            // The wrap content counts indexes downward from 0: 5 mails give a range of -4 to 0,
            // which OnUpdateItem maps back with Mathf.Abs.
            m_UIMailView.MailUIWrapContent.minIndex = -(_maildata.Length - 1);
            m_UIMailView.MailUIWrapContent.maxIndex = 0;
        }
    }
    private void OnUpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Hidden pooled items are left unchanged.
        if (!go.activeSelf)
        {
            return;
        }
        mailItem T = go.GetComponent<mailItem>();

        _maildataList = MailDic.Values.ToList();
        if (_maildataList == null || _maildataList.Count <= 0)
        {
            return;
        }
        // For example, a realIndex of -3 becomes position 3 in MailDic's values.
        realIndex = Mathf.Abs(realIndex);
        if (_maildataList.Count > realIndex)
        {
            // The recycled item drops its previous id mapping before taking the new one, so
            // UpdateMailDic refreshes only the mail the item now shows.
            foreach (int oldId in mailItemDic.Where(kv => kv.Value == T).Select(kv => kv.Key).ToList())
            {
                mailItemDic.Remove(oldId);
            }
            mailItemDic[_maildataList[realIndex].id] = T;
            if (_maildataList[realIndex] != null)
            {
                T.Init(_maildataList[realIndex]);
            }
        }
    }
}
