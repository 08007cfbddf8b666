/*
 * Runs a shared pop-up that serves either a battle invitation or a friend-deletion confirmation,
 * chosen by Paneltype in SetData. SetData has to run before OpenView, because the window callback
 * reads Paneltype and the stored invitation or name. Accept and refuse send invite responses 1 and
 * 0. Delete sends a delete-friend request and updates the friends controller's cache. Each button
 * plays the click sound and closes the pop-up.
 */
using ZalviTix;
using UnityEngine;

/// <summary>
/// 通用弹板
/// </summary>
public class RoomPromptboxCtrl :UISingleton<RoomPromptboxCtrl>,ISystemCtrl
{
    public UIRoomPromptboxView m_RoomPromptboxView;
    private s2c_beinvited _s2c_beinvited;

    public RoomPromptboxCtrl()
    {

        // Dispose removes these same four listeners.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRoomPromptboxView_Btn_refuse", RoomPromptRefuse);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRoomPromptboxView_Btn_accept", RoomPromptAccept);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRoomPromptboxView_Btn_Delete", RoomPromptDelect);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRoomPromptboxView_Btn_cancel", RoomPromptCancel);
    }

    private void RoomPromptCancel(object[] p)
    {
        
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        m_RoomPromptboxView.CloseSecondLevelUI();
    }

    private void RoomPromptDelect(object[] p)
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        // Uses the id stored by SetData in deletion mode; the friends controller is updated
        // without waiting for a server reply.
        NetRequest.Send_friend_option(eFriendsOpt.DeleteFriend, delectUserID);
        UISingleton<FriendsCtrl>.Instance.UpdateFridensDic(delectUserID);
        m_RoomPromptboxView.CloseSecondLevelUI();
    }

    private void RoomPromptAccept(object[] p)
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        // 1 means accept and 0 means refuse, matching RoomPromptRefuse.
        NetRequest.Send_InviteResponse(1);
        m_RoomPromptboxView.CloseSecondLevelUI();
    }

    private void RoomPromptRefuse(object[] p)
    {
        SoundTools.PlaySound(SOUND_ID.SOUND_ID_BUTTONONCLICK, false, 1f);
        NetRequest.Send_InviteResponse(0);
        m_RoomPromptboxView.CloseSecondLevelUI();
    }
    #region virtual function

    public override void Dispose()
    {
        base.Dispose();

        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRoomPromptboxView_Btn_refuse", RoomPromptRefuse);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRoomPromptboxView_Btn_accept", RoomPromptAccept);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRoomPromptboxView_Btn_Delete", RoomPromptDelect);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRoomPromptboxView_Btn_cancel", RoomPromptCancel);
    }

    #endregion
    /// <summary>
    /// 0 表示建立1表示删除
    /// </summary>
    private int Paneltype;
    /// <summary>
    /// 删除id
    /// </summary>
    private int delectUserID;
    /// <summary>
    /// iParam selects the mode: 0 stores the invitation, and any other value stores user id iParam2
    /// and name szParam. Fields of the mode not chosen keep their earlier values.
    /// </summary>
    public void SetData(ParamData param)
    {
        Paneltype = param.iParam;
        if (Paneltype == 0)
        {
            _s2c_beinvited = param._S2CBeinvited;
        }
        else
        {
            delectUserID = param.iParam2;
            DelectName = param.szParam;
        }
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }
    /// <summary>
    /// 删除朋友名字
    /// </summary>
    private string DelectName;
   
    public void GetUIWindowViewBase(GameObject obj)
    {
        m_RoomPromptboxView = obj.GetComponent<UIRoomPromptboxView>();

        // Paneltype 0 shows the invitation; any other value shows the deletion prompt with the
        // stored name.
        if (Paneltype == 0)
        {
            m_RoomPromptboxView.SetInvitationBattleUI(_s2c_beinvited);
            
        }
        else
        {
            
            m_RoomPromptboxView.SetDeletefriends(DelectName);
        }
    }

    #region 消息刷新

    /// <summary>
    /// Replaces the shown invitation; the view must already exist.
    /// </summary>
    public void SetRefresh(s2c_beinvited _beinvited)
    {
        _s2c_beinvited = _beinvited;
        m_RoomPromptboxView.SetInvitationBattleUI(_s2c_beinvited);
    }

    #endregion
    /// <summary>
    /// In invitation mode, pushes the stored invitation into the view again; deletion mode does
    /// nothing.
    /// </summary>
    public  void  BeforeOnDestroy()
    {
          if(Paneltype == 0)
        {
            m_RoomPromptboxView.SetInvitationBattleUI(_s2c_beinvited);
        }
    }
}
