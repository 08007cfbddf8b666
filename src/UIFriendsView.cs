/*
 * Friends window view with three tabs (friend list, audit and add friend), a search box and the
 * player's own id label. Tab and search clicks are dispatched as UI events. SetBtnClickState
 * switches between the shared friend/audit container and the add-friend container. A 15-second
 * countdown in OnUpdate asks FriendsCtrl to refresh its items while the window updates, and
 * ShowReddot uses a bit flag to decide the red dot on the audit tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIFriendsView : UIWindowViewBase
{
    [SerializeField] UIToggle friendbtn;
    [SerializeField] UIToggle auditbtn;
    [SerializeField] UIToggle addFriendbtn;
    [SerializeField] GameObject FriendAndAudit;
    [SerializeField] GameObject addFriend;
    [SerializeField] GameObject searchbtn;              //搜索
    [SerializeField] UILabel meidLabel;
    [SerializeField] UIInput inputLabel;
    public UIRankPlayerInfoFrame UIRankPlayerInfoFrame;
    [SerializeField] UILabel friendsnullLb;
    public UIWrapContent FriendAndAuditUIWrapContent;
    public UIWrapContent addFriendUIWrapContent;
    public UIScrollView FriendAndAuditscrollView;
    public UIScrollView addFriendscrollView;
    public List<FriendItem> FriendAndAudits;
    public List<FriendItem> addFriends;

    /// <summary>
    /// Last tab passed to SetBtnClickState, stored as the FriendType's integer value.
    /// </summary>
    private int lastIndex = 2;
    /// <summary>
    /// Seconds left until the next refresh request. It starts at 15.
    /// </summary>
    private float intervalTime = 15f;

    public UIFriendsView()
    {
       
    }

    protected override void OnStart()
    {
        base.OnStart();
    }

    public void SetUIToggle(int id)
    {
        // The id picks which toggle starts active: 0 for the friend tab, 1 for the add-friend tab
        // and 3 for the audit tab. Any other value changes nothing.
        if (id == 0)//好友
        {
            friendbtn.startsActive = true;
            auditbtn.startsActive = false;
            addFriendbtn.startsActive = false;
        }
        else if (id == 1)//好友申请
        {
            friendbtn.startsActive = false;
            auditbtn.startsActive = false;
            addFriendbtn.startsActive = true;
            // Only the add-friend case fills the own-id label, using the client's user id passed
            // through ChangeUserId.
            int Id = GlobalFunc.ChangeUserId(CoreGame.Instance.ClientPlayerInstance.userID);
            SetmeidLabel(Id.ToString());
        }
        else if(id == 3)//审核
        {
            friendbtn.startsActive = false;
            auditbtn.startsActive = true;
            addFriendbtn.startsActive = false;
        }
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
        if (null != friendbtn && go.name.Equals(friendbtn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIFriendsView_Btn_friendbtn");
        }
        else if (null != auditbtn && go.name.Equals(auditbtn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIFriendsView_Btn_auditbtn");
        }
        else if (null != addFriendbtn && go.name.Equals(addFriendbtn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIFriendsView_Btn_addFriendbtn");
        }
        else if (null != searchbtn && go.name.Equals(searchbtn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIFriendsView_Btn_searchbtn");
        }
    }

    /// <summary>
    /// Shows or hides the empty-list label and sets its text. The default argument clears the text.
    /// </summary>
    public void SetfriendsnullLb(bool b, string s = "")
    {
        friendsnullLb.gameObject.SetActive(b);
        friendsnullLb.text = s;
    }

    public string GetinputLabel()
    {
        return inputLabel.value;
    }
    
    public void SetmeidLabel(string str)
    {
        meidLabel.text = str;
    }

    public void SetBtnClickState(FriendType indexp)
    {
        lastIndex = (int)indexp;
        // The friend and audit lists share one container, so only addFriend swaps to the other
        // container.
        if (indexp == FriendType.addFriend)
        {
            FriendAndAudit.SetActive(false);
            addFriend.SetActive(true);
        }
        else
        {
            FriendAndAudit.SetActive(true);
            addFriend.SetActive(false);
        }
    }
    protected override void OnUpdate()
    {
        base.OnUpdate();
        // The countdown fires on the first frame that reaches 15 seconds. It then resets to a full
        // 15, so any overshoot is dropped.
        intervalTime -= Time.deltaTime;
        if (intervalTime <= 0)
        {
            intervalTime = 15f;
            UISingleton<FriendsCtrl>.Instance.RefreshItem();
        }
    }
    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        UISingleton<FriendsCtrl>.Instance.BeforeOnDestroy();
    }

    public void ShowReddot(int reddotcount)
    {
        // Only the friendaudit bit is tested. If that bit is set in reddotcount the dot is added,
        // otherwise it is removed.
        if ((reddotcount&(int)FirendRedDotType.friendaudit) != 0)
        {
            UIRedDotPromptMgr.AddRedDot(auditbtn.gameObject);
        }
        else
        {
            UIRedDotPromptMgr.RemoveRedDot(auditbtn.gameObject);
        }
    }

    protected override void OnOpen()
    {
       
    }
}
