/*
 * One row is reused by three friend lists: the friend list, add-friend search results and pending
 * applications. Init stores the user id and name, looks up the head icon and rank from tables, and
 * switches which sub-panels and buttons are visible for the given FriendType. It then fills the
 * labels, using SetUI for both the friend and the add-friend modes. The button handlers read the
 * stored userid and send friend operations or a player-info request through NetRequest. For
 * applications, the handlers update FriendsCtrl locally right after sending, so Init must run
 * before any click.
 */
using ZalviTix;
using UnityEngine;

public class FriendItem : MonoBehaviour
{
    [SerializeField]
    GameObject frienditem;
    [SerializeField]
    GameObject audititem;
    [SerializeField]
    GameObject addFrienditem;

    [SerializeField]
    GameObject delectbtn;
    [SerializeField]
    GameObject refusebtn;
    [SerializeField]
    GameObject agreebtn;
    [SerializeField]
    GameObject applybtn;
    [SerializeField]
    GameObject friendbtn;
    [SerializeField]
    GameObject Alreadyappliedbtn;

    [SerializeField]
    GameObject friend;
    [SerializeField]
    GameObject audit;

    [SerializeField]
    GameObject bg_friends;
    [SerializeField]
    GameObject bg_addfriends;

    [SerializeField]
    UILabel playername_friends;
    [SerializeField]
    UILabel danNane_friends;
    [SerializeField]
    UILabel loginTime_friends;
    [SerializeField]
    UISprite danIcon_friends;
    [SerializeField]
    UISprite iconhead_friends;
    [SerializeField]
    UILabel gameing_friends;
    [SerializeField]
    GameObject headportraitbtn_friends;//头像按钮

    #region 审核列表显示控件
    [SerializeField]
    UILabel playername_audit;
    [SerializeField]
    UILabel danNane_audit;
    [SerializeField]
    UILabel loginTime_audit;
    [SerializeField]
    UISprite danIcon_audit;
    [SerializeField]
    UISprite iconhead_audit;
    [SerializeField]
    UILabel gameing_audit;
    [SerializeField]
    GameObject headportraitbtn_audit;//审核头像按钮
    #endregion

    [SerializeField]
    GameObject Offline;
    [SerializeField]
    GameObject OnLine;
    [SerializeField]
    UISprite _spSex;

    /// <summary>
    /// Set by Init and used by every click handler as the target player.
    /// </summary>
    int userid;
    string friendsName;//好友名字
    void Start()
    {
        UIEventListener.Get(delectbtn).onClick = delectbtnClick;//删除
        UIEventListener.Get(refusebtn).onClick = refusebtnClick;//拒绝申请
        UIEventListener.Get(agreebtn).onClick = agreebtnClick;//同意申请
        UIEventListener.Get(applybtn).onClick = applybtnClick;//申请添加
        UIEventListener.Get(headportraitbtn_friends.gameObject).onClick = OnClickToPlayerInfo;//好友头像点击按钮
        UIEventListener.Get(headportraitbtn_audit.gameObject).onClick = OnClickToPlayerInfo;//审核头像点击按钮
    }
    void applybtnClick(GameObject go)//添加好友
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        // When bUser returns true, message 29 is shown and no request is sent.
        if (CoreGame.Instance.ClientPlayerInstance.bUser(userid))
        {
            UISingleton<MessageCtrl>.Instance.Show(29, UIMessageType.none);
        }
        else
        {
            NetRequest.Send_friend_option(eFriendsOpt.ApplyFriend, userid);
            // The buttons switch to the already-applied state immediately, without waiting for a
            // server reply.
            applybtn.SetActive(false);
            friendbtn.SetActive(false);
            Alreadyappliedbtn.SetActive(true);
        }
    }

    void agreebtnClick(GameObject go)//同意申请
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        // The application is removed locally right after the request is sent, not after a reply.
        NetRequest.Send_friend_option(eFriendsOpt.AgreeApply, userid);
        UISingleton<FriendsCtrl>.Instance.UpdateFridensDic(userid);//从字典中删除
    }

    void refusebtnClick(GameObject go)//拒绝申请
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        NetRequest.Send_friend_option(eFriendsOpt.RejectApply, userid);
        UISingleton<FriendsCtrl>.Instance.UpdateFridensDic(userid);//从字典中删除
    }

    void delectbtnClick(GameObject go)//删除好友
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        // Deleting sends nothing here: it opens a confirmation prompt view carrying 1, a null
        // invite, the user id and the name.
        UISingleton<RoomPromptboxCtrl>.Instance.SetData(new ParamData(1, (s2c_beinvited)null, userid, friendsName));
        UISingleton<RoomPromptboxCtrl>.Instance.OpenView(UIASSETS_ID.UIRoomPromptboxView);
    }

    private void OnClickToPlayerInfo(GameObject obj)//点击界面上头像显示玩家头像界面
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        // Asks the server for the player's details; nothing here opens a view directly.
        NetRequest.Send_ShowPlayerInfo_Msg(userid);
    }

    public void Init(stFrindInfo _stFrindInfo, FriendType _friendType)
    {

        // A null info returns early and leaves the row showing whatever it showed before.
        if (_stFrindInfo == null)
        {
            return;
        }
        // sex 1 picks one sprite; every other value picks the other.
        if (_stFrindInfo.sex == 1)
        {
            _spSex.spriteName = "xingbei_nanxiao";
        }
        else
        {
            _spSex.spriteName = "xingbei_nvxiao";
        }

        userid = _stFrindInfo.userid;
        friendsName = _stFrindInfo.name;
        // headsdata may be null; SetUI and the audit branch then keep the previous head sprite.
        HeadIconData headsdata = SingletonTable<HeadIconManager>.Instance.GetItem(_stFrindInfo.headid);
        Fractionposition fracData;
        // Rank 0 falls back to the first entry of the rank table; an empty table would make this
        // index throw.
        if(_stFrindInfo.duan == 0)
        {
            fracData = SingletonTable<FractionpositionManager>.Instance.GetItem(SingletonTable<FractionpositionManager>.Instance.GetAllItem()[0].ID);
        }else
        {
            fracData = SingletonTable<FractionpositionManager>.Instance.GetItem(_stFrindInfo.duan);
        }
        // A missing rank is only logged; later steps skip the rank icon and name when fracData is
        // null.
        if (fracData == null)
        {
            ClientLog.Instance.LogError(string.Format("ID为{0}的段位为空",_stFrindInfo.duan));
        }

        // Each mode sets the friend/audit containers, the backgrounds and the three button groups;
        // a FriendType outside the three handled values changes nothing.
        if (_friendType == FriendType.frined)
        {
            friend.SetActive(true);
            audit.SetActive(false);
            bg_friends.SetActive(true);
            bg_addfriends.SetActive(false);
            SetUI(_stFrindInfo, headsdata, fracData);
            frienditem.SetActive(true);
            audititem.SetActive(false);
            addFrienditem.SetActive(false);
        }
        else if (_friendType == FriendType.addFriend)
        {
            // Add-friend mode reuses the friend layout with a different background and the apply
            // button group.
            friend.SetActive(true);
            audit.SetActive(false);
            bg_friends.SetActive(false);
            bg_addfriends.SetActive(true);
            SetUI(_stFrindInfo, headsdata, fracData);
            frienditem.SetActive(false);
            audititem.SetActive(false);
            addFrienditem.SetActive(true);
            // isFriends 0, 1 and 2 show the apply button, the already-friend marker and the
            // already-applied marker respectively; other values leave the buttons as they were.
            if (_stFrindInfo.isFriends == 0)
            {
                applybtn.SetActive(true);
                friendbtn.SetActive(false);
                Alreadyappliedbtn.SetActive(false);
            }
            else if (_stFrindInfo.isFriends == 1)
            {
                applybtn.SetActive(false);
                friendbtn.SetActive(true);
                Alreadyappliedbtn.SetActive(false);
            }
            else if (_stFrindInfo.isFriends == 2)
            {
                applybtn.SetActive(false);
                friendbtn.SetActive(false);
                Alreadyappliedbtn.SetActive(true);
            }
        }
        else if (_friendType == FriendType.audit)
        {
            // Application mode fills the audit widgets directly instead of calling SetUI.
            friend.SetActive(false);
            audit.SetActive(true);

            #region 审核界面赋值
            playername_audit.text = _stFrindInfo.name;

            if (headsdata != null)
            {
                iconhead_audit.spriteName = headsdata.resource_name_middle;
            }
            if (fracData != null)
            {
                danIcon_audit.spriteName = fracData.resname;
                danNane_audit.text = fracData.position;
            }
            // onlineState 0 shows the last-online time; any other value shows a status text
            // instead.
            if (_stFrindInfo.onlineState == 0)
            {
                gameing_audit.gameObject.SetActive(false);
                loginTime_audit.text = GetTime(_stFrindInfo.lastOnline);
                Offline.SetActive(true);
                OnLine.SetActive(false);
            }
            else
            {
                Offline.SetActive(false);
                OnLine.SetActive(true);
                gameing_audit.gameObject.SetActive(true);
                loginTime_audit.gameObject.SetActive(false);
                // 3, 2 and 1 give online, in-team and in-game text.
                if (_stFrindInfo.onlineState == 3)
                {
                    gameing_audit.text = "在线";
                }
                else if (_stFrindInfo.onlineState == 2)
                {
                    gameing_audit.text = "组队中";
                }
                else if (_stFrindInfo.onlineState == 1)
                {
                    gameing_audit.text = "游戏中";
                }
                else if (_stFrindInfo.onlineState == 0)
                {
                    gameing_audit.text = "不在线";
                }
            }
           
            #endregion

            frienditem.SetActive(false);
            audititem.SetActive(true);
            addFrienditem.SetActive(false);
        }

    }

    /// <summary>
    /// Fills the shared friend-mode widgets; null head or rank data leaves those sprites and labels
    /// unchanged.
    /// </summary>
    void SetUI(stFrindInfo _stFrindInfo, HeadIconData headdata, Fractionposition _fractionposition)
    {
        playername_friends.text = _stFrindInfo.name;
        if (headdata != null)
        {
            iconhead_friends.spriteName = headdata.resource_name_middle;
        }
        if (_fractionposition != null)
        {
            danIcon_friends.spriteName = _fractionposition.resname;
            danNane_friends.text = _fractionposition.position;
        }

        gameing_friends.gameObject.SetActive(false);
        loginTime_friends.text = GetTime(_stFrindInfo.lastOnline);
        // Offline shows and fills the last-online label; online hides it and shows the status text
        // for states 1 to 3, and any other online value leaves the previous text.
        if (_stFrindInfo.onlineState == 0)
        {
            Offline.SetActive(true);
            OnLine.SetActive(false);
            gameing_friends.gameObject.SetActive(false);
            loginTime_friends.text = GetTime(_stFrindInfo.lastOnline);
            loginTime_friends.gameObject.SetActive(true);
        }
        else
        {
            Offline.SetActive(false);
            OnLine.SetActive(true);
            gameing_friends.gameObject.SetActive(true);
            loginTime_friends.gameObject.SetActive(false);
            if (_stFrindInfo.onlineState == 3)
            {
                gameing_friends.text = "在线空闲";
            }
            else if (_stFrindInfo.onlineState == 2)
            {
                gameing_friends.text = "组队中";
            }
            else if (_stFrindInfo.onlineState == 1)
            {
                gameing_friends.text = "游戏中";
            }
        }
    }

    /// <summary>
    /// Treats second as elapsed seconds and truncates to one unit: 45 gives seconds, 90 gives 1
    /// minute, 90000 gives 1 day, and 5000000 gives 1 month of 30 days.
    /// </summary>
    string GetTime(int second)
    {
        string _data = string.Empty;
        // Negative values also fall in the seconds bucket.
        if (second < 60)
        {
            _data = second + "秒前";
        }
        else if (second >= 60 && second < 60 * 60)
        {
            _data = second / 60 + "分钟前";
        }
        else if (second >= 60 * 60 && second < 24 * 60 * 60)
        {
            _data = second / 60 / 60 + "小时前";
        }
        else if (second >= 24 * 60 * 60 && second < 24 * 60 * 60 * 30)
        {
            _data = second / 60 / 60 / 24 + "天前";
        }
        else if (second >= 24 * 60 * 60 * 30 && second < 24 * 60 * 60 * 30 * 12)
        {
            _data = second / 60 / 60 / 24 / 30 + "月前";
        }
        else
        {
            _data = "一年前";
        }
        return _data;
    }
}
