/*
 * Controls the team-room lobby window. It tracks whether the local player is the room host, fills
 * the view's head-portrait slots from room info, and forwards friend-list updates to the view.
 * Begin and close button events become enter-battle and exit-room requests. Room info received
 * before the window exists is stored by SetData and applied when the window's creation callback
 * runs.
 */
using System;
using UnityEngine;
using ZalviTix;

/// <summary>
/// 组队大厅信息界面
/// </summary>
public class RoomMatchingCtrl : UISingleton<RoomMatchingCtrl>, ISystemCtrl
{
    #region 变量

    public UIRoomMatchingView m_UIRoomMatchingView;
    //是否是房主
    private bool isroom;
    private s2c_roominfo _s2CRoominfo;
    #endregion

    #region 构造函数

    public RoomMatchingCtrl()
    {
        // Both listeners are removed again in Dispose.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRoomMatchingView_beganBtn",
            RoomMatchingBegan);
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRoomMatchingView_CloseBtn",
			RoomPromptClose);
    }

	private void RoomPromptClose(object[] p)
	{
		m_UIRoomMatchingView.CloseSecondLevelUI ();
        NetRequest.Send_ExitRoom();
	}

    private void RoomMatchingBegan(object[] p)
    {
        // Only the host can start: the team game mode is set before the enter-battle request is
        // sent. Anyone else only gets a log line.
        if (isroom)
        {

            CoreGame.Instance.GameMode = battletype.BATTLETYPE_TEAM;
            NetRequest.Send_EnterBattle_Msg(1);
        }
        else
        {
            ClientLog.Instance.Log("抱歉，你不是房主");
        }
    }

    public void RefreshFriends(s2c_syn_friends _s2CSynFriends)
    {
        // Friend data can arrive when no view exists; it is then dropped.
        if (m_UIRoomMatchingView == null)
        {
            return;
        }
        m_UIRoomMatchingView.UpdateFriends(_s2CSynFriends);
    }

    public void UpdateTypeFriends()
    {
        NetRequest.Send_get_friendlist(eFriendsTag.FriendList);
    }

    #endregion

    #region 方法

    /// <summary>
    /// Null room info or a null member list changes nothing. Otherwise the view must already exist.
    /// The host flag comes from comparing hostuserid with the local player and also shows or hides
    /// the begin button.
    /// </summary>
    public void RefreshRoom(s2c_roominfo _cRoominfo)
    {
        if (_cRoominfo == null || _cRoominfo.infos == null)
        {
            return;
        }
        if (CoreGame.Instance.ClientPlayerInstance.bUser(_cRoominfo.hostuserid))
        {
            isroom = true;
            m_UIRoomMatchingView.beganBtn.SetActive(true);
        }
        else
        {
            isroom = false;
            m_UIRoomMatchingView.beganBtn.SetActive(false);
        }
        // With at least as many members as slots, members beyond the slot count are not shown.
        // With fewer, members fill the front slots and the rest are cleared. For example, 4 slots
        // and 2 members fill slots 0 and 1, and Init(null, false) clears slots 2 and 3.
        if (_cRoominfo.infos.Length >= m_UIRoomMatchingView.HeadPortraitItemList.Count)
        {
            for (int i = 0; i < m_UIRoomMatchingView.HeadPortraitItemList.Count; i++)
            {
                if (_cRoominfo.hostuserid == _cRoominfo.infos[i].userid)
                {
                    m_UIRoomMatchingView.HeadPortraitItemList[i].Init(_cRoominfo.infos[i], true);
                }
                else 
                {
                    m_UIRoomMatchingView.HeadPortraitItemList[i].Init(_cRoominfo.infos[i], false);
                }
            }
        }
        else
        {
            for (int i = 0; i < _cRoominfo.infos.Length; i++)
            {
                if (_cRoominfo.hostuserid == _cRoominfo.infos[i].userid)
                {
                    m_UIRoomMatchingView.HeadPortraitItemList[i].Init(_cRoominfo.infos[i], true);
                }
                else
                {
                    m_UIRoomMatchingView.HeadPortraitItemList[i].Init(_cRoominfo.infos[i], false);
                }
            }
            for (int i = _cRoominfo.infos.Length ; i < m_UIRoomMatchingView.HeadPortraitItemList.Count; i++)
            {
                m_UIRoomMatchingView.HeadPortraitItemList[i].Init(null, false);
            }
        }
    }
    /// <summary>
    /// 被邀请是界面没有创建
    /// </summary>
    /// <param name="s2CRoominfo"></param>
    public void SetData(s2c_roominfo s2CRoominfo)
    {
        // The stored info is not cleared, so every later window creation reapplies it.
        _s2CRoominfo = s2CRoominfo;
    }
    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    /// <summary>
    /// Hides currency, requests the friend list, marks the friends UI as belonging to this lobby,
    /// then applies any stored room info.
    /// </summary>
    private void GetUIWindowViewBase(GameObject obj)
    {
        //隐藏货币
        UISingleton<CurrencyResCtrl>.Instance.Hide();
        m_UIRoomMatchingView = obj.GetComponent<UIRoomMatchingView>();
        NetRequest.Send_get_friendlist(eFriendsTag.FriendList);
        GlobalDataMgr.Instance.m_eFriendsUIType = eFriendsUIType.RoomMatching;
        if (_s2CRoominfo != null)
        {
            RefreshRoom(_s2CRoominfo);
        }
    }

    #region virtual function

    public override void Dispose()
    {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRoomMatchingView_beganBtn",
            RoomMatchingBegan);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRoomMatchingView_CloseBtn",
            RoomPromptClose);
    }

    #endregion

    public void CloseView()
    {
        // The null check makes this a no-op when the window was never created.
        if (m_UIRoomMatchingView != null)
        {
            m_UIRoomMatchingView.CloseSecondLevelUI();
        }
    }
    #endregion
}
