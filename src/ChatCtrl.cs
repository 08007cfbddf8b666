using UnityEngine;
using System.Collections.Generic;
using System;

public class ChatCtrl : UISingleton<ChatCtrl>, ISystemCtrl
{
    /// <summary>
    /// World channel history, oldest first; the last entry is what getChat returns.
    /// </summary>
    List<ZalviTix.s2c_chat> _wordS2CChats = new List<ZalviTix.s2c_chat>();
    /// <summary>
    /// Private chat history, keyed by the friend's user id, not the sender's.
    /// </summary>
    Dictionary<int, List<ZalviTix.s2c_chat>> _dictionary = new Dictionary<int,List<ZalviTix.s2c_chat>>();
    List<ChatItem> _chatItems = new List<ChatItem>();

    /// <summary>
    /// The trim runs before the add, so a list stops growing at 21 entries: at 21 the oldest is
    /// removed, then the new one brings it back to 21.
    /// </summary>
    const int MAXHISTORY = 20; //自己留有下的数量
    ChatType _chatType = ChatType.none;
    private List<ZalviTix.s2c_chat> _s2CChats;

    private ZalviTix.s2c_syn_friends _s2CSynFriends;
    private stFrindInfo[] _frindInfos;
    public UIChatView m_UIChatView;
    /// <summary>
    /// Friend whose private chat is open. Own messages are filed under this id.
    /// </summary>
    int curuserid;
    /// <summary>
    /// User ids with unread private messages; each id appears at most once.
    /// </summary>
    List<int> chattip = new List<int>();    //红点
    public ChatCtrl()
    {
        // Each listener added here is removed in Dispose under the same event name.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIChatView_wordbtn", wordbtnClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIChatView_Privatechatbtn", PrivatechatbtnClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIChatView_Latelybtn", LatelybtnClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIChatView_frienbtn", frienbtnClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIChatView_clearbtn", clearbtnClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIChatView_sendbtn", sendbtnClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIChatView_friendsendbtn", friendsendClick);
    }

    public ZalviTix.s2c_chat getChat()
    {
        if (null != _wordS2CChats && _wordS2CChats.Count > 0)
        {
            return _wordS2CChats[_wordS2CChats.Count - 1];
        }
        else
        {
            return null;
        }
    }

    //收到聊天信息  
    public void AddChatData(ZalviTix.s2c_chat _cChat)
    {
        //世界
        if (_cChat.channel == 0)
        {
            // Only the world list is trimmed here; at 21 the oldest line goes first.
            if (_wordS2CChats.Count > MAXHISTORY)
            {
                _wordS2CChats.Remove(_wordS2CChats[0]);
            }
            _wordS2CChats.Add(_cChat);

            if (_chatType == ChatType.word)
            {
                if (m_UIChatView != null)
                {
                    InitWordUI();
                }
            }
            // The main menu shows the latest world line even when the chat window is closed.
            if (UISingleton<MainMenuCtrl>.Instance.m_UIMainMenuView != null)
            {
                UISingleton<MainMenuCtrl>.Instance.m_UIMainMenuView.SetMainChatInfo(_cChat.user.name,_cChat.text);
            }
        }
        else//私聊
        {
            // The server echoes our own private message with us as sender, so it is filed under
            // the friend being chatted with.
            if (CoreGame.Instance.ClientPlayerInstance.userID == _cChat.user.userid)   //如果是自己说的
            {
                if (_dictionary.ContainsKey(curuserid))
                {
                    if (_dictionary[curuserid].Count > MAXHISTORY)
                    {
                        _dictionary[curuserid].Remove(_dictionary[curuserid][0]);
                    }
                    _dictionary[curuserid].Add(_cChat);
                    ChatFriend(curuserid);
                }
                else
                {
                    List<ZalviTix.s2c_chat> _datas = new List<ZalviTix.s2c_chat>();
                    _datas.Add(_cChat);
                    _dictionary.Add(curuserid, _datas);
                    ChatFriend(curuserid);
                }
            }
            else//如果是别人说的
            {
                if (_dictionary.ContainsKey(_cChat.user.userid))
                {
                    if (_dictionary[_cChat.user.userid].Count > MAXHISTORY)
                    {
                        _dictionary[_cChat.user.userid].Remove(_dictionary[_cChat.user.userid][0]);
                    }
                    _dictionary[_cChat.user.userid].Add(_cChat);
                    // A message from the open conversation refreshes the view; any other sender
                    // gets an unread mark.
                    if (curuserid == _cChat.user.userid)
                    {
                        ChatFriend(curuserid);
                    }
                    else
                    {
                        // Tip is called only the first time a sender is marked, but the main menu
                        // mark is refreshed every time.
                        if (!chattip.Contains(_cChat.user.userid))
                        {
                            chattip.Add(_cChat.user.userid);
                            Tip(_cChat.user.userid);
                        }
                        BMainTip();
                    }
                }
                else
                {
                    List<ZalviTix.s2c_chat> _datas = new List<ZalviTix.s2c_chat>();
                    _datas.Add(_cChat);
                    _dictionary.Add(_cChat.user.userid, _datas);
                    if (curuserid == _cChat.user.userid)
                    {
                        ChatFriend(curuserid);
                    }
                    else
                    {
                        if (!chattip.Contains(_cChat.user.userid))
                        {
                            chattip.Add(_cChat.user.userid);
                            Tip(_cChat.user.userid);
                        }
                        BMainTip();
                    }
                }
            }
        }
    }
    
    private void Tip(int userid)
    {
        // Only visible friend rows are marked; rows built later get their mark from BChatTip.
        for (int i = 0; i < m_UIChatView.chatfriendrewardItems.Count; i++)
        {
            if (m_UIChatView.chatfriendrewardItems[i].userid == userid)
            {
                m_UIChatView.chatfriendrewardItems[i].Tip();
            }
        }
    }

    void InitWordUI()
    {
        if (m_UIChatView == null)
        {
            return;
        }
        _chatType = ChatType.word;
        m_UIChatView.friendparent.SetActive(false);
        m_UIChatView.Setlv_title("世界聊天");
        // World view uses the wide chat background; private view uses 534 while the friend list is
        // shown.
        m_UIChatView.chatbg.width = 774;
        if (!m_UIChatView.sendobj.activeSelf)
        {
            m_UIChatView.sendobj.SetActive(true);
            m_UIChatView.nosendobj.SetActive(false);
        }
        m_UIChatView.RefreshDragScrollView(true);
        InitData(_wordS2CChats);
    }

    void InitPrivatechatUI()
    {
        if (m_UIChatView == null)
        {
            return;
        }
        // Private mode asks for the friend list again; the list is drawn when the server reply
        // reaches RefreshFriends.
        ZalviTix.NetRequest.Send_get_friendlist(eFriendsTag.FriendList);

        _chatType = ChatType.Privatechat;

        m_UIChatView.friendparent.SetActive(true);
        m_UIChatView.Setlv_title("聊天");

        m_UIChatView.chatbg.width = 534;
        m_UIChatView.sendobj.SetActive(false);
        m_UIChatView.nosendobj.SetActive(true);
        m_UIChatView.RefreshDragScrollView(false);

        // No conversation is chosen yet, so all chat rows are hidden and sending is blocked until
        // ChatFriend runs.
        InitData(null);
    }

    public void ChatFriend(int userid)
    {
        if (m_UIChatView == null)
        {
            return;
        }
        if (_dictionary.ContainsKey(userid))
        {
            _chatType = ChatType.Privatechat;
            curuserid = userid;

            m_UIChatView.sendobj.SetActive(true);
            m_UIChatView.nosendobj.SetActive(false);
            InitData(_dictionary[userid]);
        }
        else
        {
            _chatType = ChatType.Privatechat;
            curuserid = userid;

            m_UIChatView.sendobj.SetActive(true);
            m_UIChatView.nosendobj.SetActive(false);
            InitData(null);
        }
        m_UIChatView.sendobj.SetActive(true);
        m_UIChatView.nosendobj.SetActive(false);
    }

    void InitData(List<ZalviTix.s2c_chat> _s2CChat)
    {
        // Keeps a reference to the list passed in, not a copy, so later adds to that history show
        // up on the next redraw.
        _s2CChats = _s2CChat;

        if (_s2CChats == null || _s2CChats.Count == 0)
        {
            for (int i = 0; i < _chatItems.Count; i++)
            {
                _chatItems[i].gameObject.SetActive(false);
            }
            return;
        }

        // Chat rows are pooled: existing rows are reused first, more are created only when the
        // history outgrows the pool, and leftover rows are hidden.
        if (_s2CChats.Count >= _chatItems.Count)
        {
            for (int i = 0; i < _chatItems.Count; i++)
            {
                _chatItems[i].gameObject.SetActive(true);
                _chatItems[i].Init(_s2CChats[i]);
            }
            for (int i = _chatItems.Count; i < _s2CChats.Count; i++)
            {
                GameObject pGo = GameObject.Instantiate(m_UIChatView.chatItem);
                pGo.SetActive(true);
                ChatItem pComponent = pGo.GetComponent<ChatItem>();
                pComponent.transform.parent = m_UIChatView.chatGrid.gameObject.transform;
                pComponent.transform.localPosition = Vector3.zero;
                pComponent.transform.localEulerAngles = Vector3.zero;
                pComponent.transform.localScale = Vector3.one;
                pComponent.Init(_s2CChats[i]);
                _chatItems.Add(pComponent);
            }
        }
        else
        {
            for (int i = 0; i < _s2CChats.Count; i++)
            {
                _chatItems[i].gameObject.SetActive(true);
                _chatItems[i].Init(_s2CChats[i]);
            }
            for (int i = _s2CChats.Count; i < _chatItems.Count; i++)
            {
                _chatItems[i].gameObject.SetActive(false);
            }
        }

        m_UIChatView.chatGrid.Reposition();

        // With more than five lines the scroll bar jumps to the end so the newest message is in
        // view.
        if (_s2CChat != null && _s2CChat.Count > 5)
        {
            m_UIChatView._UiScrollBar.value = 1;
        }
    }

    void OnUpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        ChatItem _ChatItem = go.GetComponent<ChatItem>();
        if (_s2CChats == null || _s2CChats.Count <= 0)
        {
            return;
        }
        go.SetActive(true);

        // Wrap content indexes run negative (see minIndex below), so the absolute value is the
        // array position.
        realIndex = Mathf.Abs(realIndex);
        go.name = realIndex.ToString();

        if (_s2CChats.Count > realIndex)
        {
            if (_s2CChats[realIndex] != null)
            {
                _ChatItem.Init(_s2CChats[realIndex]);
            }
        }
    }

    public void RefreshFriends(ZalviTix.s2c_syn_friends s2CSynFriends)
    {
        // Cached before the view check so LatelyInitData can sort it later even if the window was
        // closed when it arrived.
        _s2CSynFriends = s2CSynFriends;

        if (null == m_UIChatView)
        {
            return;
        }
        InitFriendData(s2CSynFriends.infoss);
    }

    public void RemoveChattip(int userid)
    {
        if (chattip.Contains(userid))
        {
            chattip.Remove(userid);
        }
        BMainTip();
    }

    void BMainTip()
    {
        if (UISingleton<MainMenuCtrl>.Instance.m_UIMainMenuView != null)
        {
            if (chattip != null && chattip.Count > 0)
            {
                UISingleton<MainMenuCtrl>.Instance.m_UIMainMenuView.SetTip(true);
            }
            else
            {
                UISingleton<MainMenuCtrl>.Instance.m_UIMainMenuView.SetTip(false);
            }
        }
    }

    public bool BChatTip(int userid)
    {
        for (int i = 0; i < chattip.Count; i++)
        {
            if (chattip[i] == userid)
            {
                return true;
            }
        }
        return false;
    }

    void LatelyInitData()
    {
        InitFriendData(sortScore(_s2CSynFriends.infoss));
    }

    stFrindInfo[] sortScore(stFrindInfo[] playerinfo)
    {
        if (playerinfo == null)
        {
            return playerinfo;
        }
        // Orders friends by lastChat, newest first, in place, so the cached friend array is also
        // reordered.
        for (int i = 0; i < playerinfo.Length; i++)
        {
            for (int j = 0; j < playerinfo.Length; j++)
            {
                if (playerinfo[i].lastChat > playerinfo[j].lastChat)
                {
                    stFrindInfo _temp = playerinfo[i];
                    playerinfo[i] = playerinfo[j];
                    playerinfo[j] = _temp;
                }
            }
        }
        return playerinfo;
    }

    void InitFriendData(stFrindInfo[] frindInfos)
    {
        _frindInfos = frindInfos;
        if (_frindInfos == null || _frindInfos.Length == 0)
        {
            for (int i = 0; i < m_UIChatView.chatfriendrewardItems.Count; i++)
            {
                m_UIChatView.chatfriendrewardItems[i].gameObject.SetActive(false);
            }
        }
        else
        {
            m_UIChatView.chatfrienUIWrapContent.SortAlphabetically();
            m_UIChatView.chatfriendscrollView.ResetPosition();
            if (_frindInfos.Length >= m_UIChatView.chatfriendrewardItems.Count)
            {
                for (int i = 0; i < m_UIChatView.chatfriendrewardItems.Count; i++)
                {
                    m_UIChatView.chatfriendrewardItems[i].gameObject.SetActive(true);
                    m_UIChatView.chatfriendrewardItems[i].Init(_frindInfos[i]);
                    if (BChatTip(_frindInfos[i].userid))
                    {
                        m_UIChatView.chatfriendrewardItems[i].Tip();
                    }
                }
            }
            else
            {
                for (int i = 0; i < _frindInfos.Length; i++)
                {
                    m_UIChatView.chatfriendrewardItems[i].gameObject.SetActive(true);
                    m_UIChatView.chatfriendrewardItems[i].Init(_frindInfos[i]);
                    if (BChatTip(_frindInfos[i].userid))
                    {
                        m_UIChatView.chatfriendrewardItems[i].Tip();
                    }
                }
                for (int i = _frindInfos.Length; i < m_UIChatView.chatfriendrewardItems.Count; i++)
                {
                    m_UIChatView.chatfriendrewardItems[i].gameObject.SetActive(false);
                }
            }
        }
        if (_frindInfos != null && _frindInfos.Length > 0)
        {
            // Indexes run from -(count-1) up to 0; OnFriendUpdateItem turns them back with Abs.
            // Example: 8 friends give -7 to 0.
            m_UIChatView.chatfrienUIWrapContent.minIndex = -_frindInfos.Length + 1;
            m_UIChatView.chatfrienUIWrapContent.maxIndex = 0;
        }
    }

    //刷新好友
    void OnFriendUpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (!go.activeSelf)
        {
            return;
        }
        ChatFrienItem _DailytaskbonusItem = go.GetComponent<ChatFrienItem>();
        if (_frindInfos == null || _frindInfos.Length <= 0)
        {
            return;
        }

        // Out-of-range indexes are ignored before Abs is applied.
        if (realIndex < -10000 || realIndex > 10000)
        {
            return;
        }
        realIndex = Mathf.Abs(realIndex);

        if (_frindInfos.Length > realIndex)
        {
            if (_frindInfos[realIndex] != null)
            {
                _DailytaskbonusItem.Init(_frindInfos[realIndex]);
                if (BChatTip(_frindInfos[realIndex].userid))
                {
                    _DailytaskbonusItem.Tip();
                }
            }
        }
    }

    #region 回调
    public override void Dispose()
    {
        base.Dispose();

        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIChatView_wordbtn", wordbtnClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIChatView_Privatechatbtn", PrivatechatbtnClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIChatView_Latelybtn", LatelybtnClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIChatView_frienbtn", frienbtnClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIChatView_clearbtn", clearbtnClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIChatView_sendbtn", sendbtnClick);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIChatView_friendsendbtn", friendsendClick);

    }

    public void BeforeOnDestroy()
    {
        _chatType = global::ChatType.none;
        for (int i = 0; i < _chatItems.Count; i++)
        {
            if (_chatItems[i] != null)
            {
                // Each row is cleared from the pool here, so InitData builds new rows the next
                // time the window opens.
                GameObject.Destroy(_chatItems[i]);
            }
        }
        _chatItems.Clear();
        UISingleton<CurrencyResCtrl>.Instance.Show();
    }

    void LatelybtnClick(params object[] p)
    {
        LatelyInitData();
    }

    void frienbtnClick(params object[] p)
    {
        ZalviTix.NetRequest.Send_get_friendlist(eFriendsTag.FriendList);
    }

    void clearbtnClick(params object[] p)
    {
 
    }

    void friendsendClick(params object[] p)
    {
        string chatinfo = m_UIChatView.GetChatinfo();

        if (string.IsNullOrEmpty(chatinfo))
        {
            return;
        }

        if (_chatType == ChatType.Privatechat)
        {
            ZalviTix.NetRequest.Send_c2s_chat((int)_chatType, curuserid, chatinfo);
            m_UIChatView.ClearChatInfo();
        }
    }
    public bool bSend;
    void sendbtnClick(params object[] p)
    {
        string chatinfo = m_UIChatView.GetChatinfo();

        if (string.IsNullOrEmpty(chatinfo))
        {
            return;
        }

        if (_chatType == ChatType.word)
        {
            // World messages go to target 0; the 15 second cooldown starts at once, not when the
            // server replies.
            ZalviTix.NetRequest.Send_c2s_chat((int)_chatType, 0, chatinfo); 
            m_UIChatView.SendChat();
            bSend = true;
        }
    }
    /// <summary>
    /// Seconds left before another world message can be sent; set back to 15 when it runs out.
    /// </summary>
    float intervalTime = 15;   //单条信息发送间隔时间
    public void OnUpdate()
    {
        if (bSend)
        {
            intervalTime -= Time.deltaTime;
            if (m_UIChatView != null)
            {
                 // The whole seconds are shown rounded up, so 14.3 seconds left shows "15s" and
                 // the last fraction of a second shows "1s".
                 m_UIChatView.Setlb_countdown(((int)intervalTime + 1) + "s");
            }
            if (intervalTime <= 0)
            {
                intervalTime = 15;
                bSend = false;
                if (m_UIChatView != null)
                {
                    m_UIChatView.SendChatFinish();
                }
            }
        }
    }
    void PrivatechatbtnClick(params object[] p)
    {
        
        InitPrivatechatUI();
    }

    void wordbtnClick(params object[] p)
    {
        InitWordUI();
    }
    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }
    public void OnDestoryRank()
    {

        UISingleton<CurrencyResCtrl>.Instance.Show();
    }

    void GetUIWindowViewBase(GameObject obj)
    {
        UISingleton<CurrencyResCtrl>.Instance.Hide();
        m_UIChatView = obj.GetComponent<UIChatView>();
        // Friend rows are filled as the wrap content scrolls; chat rows are laid out directly by
        // InitData.
        m_UIChatView.chatfrienUIWrapContent.onInitializeItem = this.OnFriendUpdateItem;
        
        InitWordUI();
    }
    #endregion
}
public class ChatFrienItem : MonoBehaviour
{
    [SerializeField]
    private UILabel lblPlayerName;
    [SerializeField]
    private UILabel lblDanGrading;
    [SerializeField]
    private UISprite iconDanGrading;   //大师等级图片
    [SerializeField]
    private UISprite HeadPortrait;
    [SerializeField]
    private GameObject HeadPortraitBtn;
    [SerializeField]
    private UILabel lb_type;
    [SerializeField]
    private UISprite sp_type;
    [SerializeField]
    private GameObject tip;            //红点
    [SerializeField]
    private GameObject Container;
    stFrindInfo m_stFrindInfo;
    [HideInInspector]
    public int userid;
    void Start()
    {
        UIEventListener.Get(HeadPortraitBtn).onClick = GetInfoClick;
        UIEventListener.Get(Container).onClick = ChatClick;
        tip.SetActive(false);
    }

    private void ChatClick(GameObject go)
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false);
        if (m_stFrindInfo != null && m_stFrindInfo.userid != 0)
        {
            // Opening the conversation clears this friend's unread mark both on the row and in
            // ChatCtrl.
            UISingleton<ChatCtrl>.Instance.ChatFriend(m_stFrindInfo.userid);
            tip.SetActive(false);
            if (UISingleton<ChatCtrl>.Instance.m_UIChatView != null)
            {
                UISingleton<ChatCtrl>.Instance.m_UIChatView.Setlv_title(m_stFrindInfo.name);
            }
            UISingleton<ChatCtrl>.Instance.RemoveChattip(m_stFrindInfo.userid);
        }
    }

    void GetInfoClick(GameObject go)
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false);
        if (m_stFrindInfo != null && m_stFrindInfo.userid != 0)
        {
            ZalviTix.NetRequest.Send_ShowPlayerInfo_Msg(m_stFrindInfo.userid);
        }
    }


    public void Tip()
    {
        tip.SetActive(true);
    }

    public void Init(stFrindInfo _stFrindInfo)
    {
        m_stFrindInfo = _stFrindInfo;
        userid = _stFrindInfo.userid;
        HeadIconData _HeadIconData = SingletonTable<HeadIconManager>.Instance.GetItem(_stFrindInfo.headid);
        Fractionposition pFrac;
        // A duan of 0 is shown with table entry 101.
        if (_stFrindInfo.duan == 0)
        {
            pFrac = SingletonTable<FractionpositionManager>.Instance.GetItem(101);
        }
        else
        {
            pFrac = SingletonTable<FractionpositionManager>.Instance.GetItem(_stFrindInfo.duan);
        }
        
        lblPlayerName.text = _stFrindInfo.name;
        lblDanGrading.text = pFrac.position;
        iconDanGrading.spriteName = pFrac.resname;
        HeadPortrait.spriteName = _HeadIconData.resource_name_middle;
        // onlineState 0 is offline; 1, 2 and 3 share the online icon. Any other value keeps the
        // label text from the row's last use.
        if (_stFrindInfo.onlineState == 0)
        {
            lb_type.text = "离线";
            sp_type.spriteName = "chat_dt18";
        }
        else
        {
            sp_type.spriteName = "chat_dt17";
            if (_stFrindInfo.onlineState == 1)
            {
                lb_type.text = "游戏中";
            }
            else if (_stFrindInfo.onlineState == 2)
            {
                lb_type.text = "组队中";
            }
            else if (_stFrindInfo.onlineState == 3)
            {
                lb_type.text = "在线空闲";
            }
        }
    }
    
}
