using System.Collections.Generic;
using UnityEngine;
using ZalviTix;

/// <summary>
/// Friends window: the friend list, the friend requests (audit) and the search/recommend list for
/// adding friends. Each tab asks the server for its list; the reply (s2c_syn_friends) is shown in
/// the tab its tag names.
/// </summary>
public class FriendsCtrl : UISingleton<FriendsCtrl>, ISystemCtrl
{
    public UIFriendsView m_FriendsView;

    private FriendType m_CurType = FriendType.frined;

    /// <summary>
    /// The list shown now, by user id, in the order the server sent it.
    /// </summary>
    private Dictionary<int, stFrindInfo> m_FriendsDic = new Dictionary<int, stFrindInfo>();
    private stFrindInfo[] m_Infos;

    /// <summary>
    /// The player's friends from the last full friend list (tag 0), for BFriend.
    /// </summary>
    private Dictionary<int, stFrindInfo> m_MyFriendsDic = new Dictionary<int, stFrindInfo>();

    /// <summary>
    /// A list that arrived before the window was open; shown once it has loaded.
    /// </summary>
    private s2c_syn_friends m_Msgs;

    private int m_Reddot;

    public FriendsCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIFriendsView_Btn_friendbtn", OnFriendBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIFriendsView_Btn_auditbtn", OnAuditBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIFriendsView_Btn_addFriendbtn", OnAddFriendBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIFriendsView_Btn_searchbtn", OnSearchBtn);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_FriendsView = obj.GetComponent<UIFriendsView>();
        m_FriendsView.FriendAndAuditUIWrapContent.onInitializeItem = OnUpdateFriendAndAuditItem;
        m_FriendsView.addFriendUIWrapContent.onInitializeItem = OnUpdateAddFriendItem;
        m_FriendsView.SetUIToggle(0);
        m_FriendsView.ShowReddot(m_Reddot);
        if (m_Msgs != null)
        {
            Receive(m_Msgs);
            m_Msgs = null;
        }
    }

    #region 按钮

    private void OnFriendBtn(object[] p)
    {
        RequestList(FriendType.frined, eFriendsTag.FriendList);
    }

    private void OnAuditBtn(object[] p)
    {
        RequestList(FriendType.audit, eFriendsTag.ApplyList);
    }

    /// <summary>
    /// The add tab opens with the recommended players; a search replaces them.
    /// </summary>
    private void OnAddFriendBtn(object[] p)
    {
        m_FriendsView.SetmeidLabel(GlobalFunc.ChangeUserId(CoreGame.Instance.ClientPlayerInstance.userID).ToString());
        RequestList(FriendType.addFriend, eFriendsTag.RecommandList);
    }

    /// <summary>
    /// An empty search field sends nothing.
    /// </summary>
    private void OnSearchBtn(object[] p)
    {
        string name = m_FriendsView.GetinputLabel();
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        GlobalDataMgr.Instance.m_eFriendsUIType = eFriendsUIType.FriendsView;
        NetRequest.Send_search_friend(name);
    }

    private void RequestList(FriendType type, eFriendsTag tag)
    {
        m_CurType = type;
        m_FriendsView.SetBtnClickState(type);
        GlobalDataMgr.Instance.m_eFriendsUIType = eFriendsUIType.FriendsView;
        NetRequest.Send_get_friendlist(tag);
    }

    #endregion

    /// <summary>
    /// Called by the window every 15 s: the friend and request tabs ask for their list again, so
    /// online states stay current.
    /// </summary>
    public void RefreshItem()
    {
        if (m_FriendsView == null)
        {
            return;
        }
        if (m_CurType == FriendType.frined)
        {
            GlobalDataMgr.Instance.m_eFriendsUIType = eFriendsUIType.FriendsView;
            NetRequest.Send_get_friendlist(eFriendsTag.FriendList);
        }
        else if (m_CurType == FriendType.audit)
        {
            GlobalDataMgr.Instance.m_eFriendsUIType = eFriendsUIType.FriendsView;
            NetRequest.Send_get_friendlist(eFriendsTag.ApplyList);
        }
    }

    public bool BFriend(int userid)
    {
        return m_MyFriendsDic.ContainsKey(userid);
    }

    /// <summary>
    /// The player's friend list as the server sent it at login or on the friend tab.
    /// </summary>
    public void UpdateFriendToBattleFinish(s2c_syn_friends msg)
    {
        m_MyFriendsDic.Clear();
        for (int i = 0; i < msg.cnt && i < msg.infoss.Length; i++)
        {
            if (msg.infoss[i] != null && !m_MyFriendsDic.ContainsKey(msg.infoss[i].userid))
            {
                m_MyFriendsDic.Add(msg.infoss[i].userid, msg.infoss[i]);
            }
        }
    }

    /// <summary>
    /// A deleted friend, or a request agreed or refused, leaves the list shown at once; a
    /// deleted friend is no longer a friend.
    /// </summary>
    public void UpdateFridensDic(int userid)
    {
        if (m_CurType == FriendType.frined && m_MyFriendsDic.ContainsKey(userid))
        {
            m_MyFriendsDic.Remove(userid);
        }
        if (m_FriendsDic.ContainsKey(userid))
        {
            m_FriendsDic.Remove(userid);
            ShowList(new List<stFrindInfo>(m_FriendsDic.Values).ToArray());
        }
    }

    public void SetMsgs(s2c_syn_friends msg)
    {
        m_Msgs = msg;
    }

    /// <summary>
    /// The tag says which list it is: 0 friends, 2 requests, 1 search and 3 recommended (the add
    /// tab).
    /// </summary>
    public void Receive(s2c_syn_friends msg)
    {
        if (msg.tag == (int)eFriendsTag.FriendList)
        {
            m_CurType = FriendType.frined;
        }
        else if (msg.tag == (int)eFriendsTag.ApplyList)
        {
            m_CurType = FriendType.audit;
        }
        else
        {
            m_CurType = FriendType.addFriend;
        }

        if (m_FriendsView == null)
        {
            return;
        }
        m_FriendsView.SetBtnClickState(m_CurType);

        List<stFrindInfo> lst = new List<stFrindInfo>();
        m_FriendsDic.Clear();
        if (msg.infoss != null)
        {
            for (int i = 0; i < msg.cnt && i < msg.infoss.Length; i++)
            {
                if (msg.infoss[i] != null && !m_FriendsDic.ContainsKey(msg.infoss[i].userid))
                {
                    m_FriendsDic.Add(msg.infoss[i].userid, msg.infoss[i]);
                    lst.Add(msg.infoss[i]);
                }
            }
        }
        ShowList(lst.ToArray());
    }

    private void ShowList(stFrindInfo[] infos)
    {
        m_Infos = infos;
        if (m_FriendsView == null)
        {
            return;
        }
        bool add = m_CurType == FriendType.addFriend;
        List<FriendItem> items = add ? m_FriendsView.addFriends : m_FriendsView.FriendAndAudits;
        UIWrapContent wrap = add ? m_FriendsView.addFriendUIWrapContent : m_FriendsView.FriendAndAuditUIWrapContent;
        UIScrollView scroll = add ? m_FriendsView.addFriendscrollView : m_FriendsView.FriendAndAuditscrollView;

        if (infos.Length == 0)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].gameObject.SetActive(false);
            }
            m_FriendsView.SetfriendsnullLb(true, m_CurType == FriendType.audit ? "暂无好友申请" : (add ? "没有找到玩家" : "暂无好友"));
            return;
        }

        m_FriendsView.SetfriendsnullLb(false);
        // Indexes run from -(count-1) up to 0, as in ChatCtrl; the wrap content fills the rows.
        wrap.minIndex = -infos.Length + 1;
        wrap.maxIndex = 0;
        for (int i = 0; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(i < infos.Length);
        }
        wrap.SortAlphabetically();
        scroll.ResetPosition();
    }

    private void OnUpdateFriendAndAuditItem(GameObject go, int wrapIndex, int realIndex)
    {
        InitItem(go, realIndex);
    }

    private void OnUpdateAddFriendItem(GameObject go, int wrapIndex, int realIndex)
    {
        InitItem(go, realIndex);
    }

    private void InitItem(GameObject go, int realIndex)
    {
        if (!go.activeSelf || m_Infos == null)
        {
            return;
        }
        realIndex = Mathf.Abs(realIndex);
        if (realIndex < m_Infos.Length)
        {
            go.GetComponent<FriendItem>().Init(m_Infos[realIndex], m_CurType);
        }
    }

    /// <summary>
    /// A player's details asked for from this window open the player-info window.
    /// </summary>
    public void ShowPlayerInfo(s2c_minPlayerInfo data)
    {
        if (m_FriendsView == null)
        {
            return;
        }
        if (UISingleton<PlayerInfoCtrl>.Instance.m_UIPlayerInfoView != null)
        {
            UISingleton<PlayerInfoCtrl>.Instance.m_UIPlayerInfoView.InitData(data.info);
        }
        else
        {
            UISingleton<PlayerInfoCtrl>.Instance.SetData(data.info);
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPlayerInfoView);
        }
    }

    /// <summary>
    /// The window is closing: later friend lists (the chat's) only update the friends, as after
    /// the main menu opens.
    /// </summary>
    public void BeforeOnDestroy()
    {
        GlobalDataMgr.Instance.m_eFriendsUIType = eFriendsUIType.GetFriendToBattle;
    }

    public void ShowReddot(int reddotcount)
    {
        m_Reddot = reddotcount;
        if (m_FriendsView != null)
        {
            m_FriendsView.ShowReddot(reddotcount);
        }
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIFriendsView_Btn_friendbtn", OnFriendBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIFriendsView_Btn_auditbtn", OnAuditBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIFriendsView_Btn_addFriendbtn", OnAddFriendBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIFriendsView_Btn_searchbtn", OnSearchBtn);
        base.Dispose();
    }
}
