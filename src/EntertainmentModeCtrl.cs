/*
 * Drives the entertainment mode screen. Button events from the UI dispatcher go to handlers that
 * either send a battle request directly or ask the server to create a room, and the server's room
 * info then fills the view. The view may arrive before or after the room info. OpenView registers
 * GetUIWindowViewBase as the callback, which stores the view and replays any room info cached by
 * SetData. A room message that lands with no view open closes all windows, caches itself and opens
 * the view. ResetEmpty clears the room and view references, and Dispose removes the seven
 * listeners the constructor adds.
 */
using UnityEngine;
using ZalviTix;

public class EntertainmentModeCtrl : UISingleton<EntertainmentModeCtrl>, ISystemCtrl
{
	public UIEntertainmentModeView m_UIEntertainmentModeView;
	/// <summary>
	/// Minimum gap in seconds between map switches; EntertainmentSwitchover sets _LimitTime to the
	/// current time plus this value, so a second press within 0.6 seconds is ignored.
	/// </summary>
	float _LimitDurationTime = 0.6f; 
	float _LimitTime;
	/// <summary>
	/// 刷新好友列表的间隔
	/// </summary>
	float intervalTime = 15;

	/// <summary>
	/// Room owner id from the last room info; switching maps and starting a battle go ahead only
	/// when the local player matches it.
	/// </summary>
	int hostuserid;
	/// <summary>
	/// Map ids for the current room's mode, cycled through by mapdatasindex.
	/// </summary>
	int[] mapIds;
	/// <summary>
	/// Set once room info has been applied to a live view; OnBeforeOnBack checks it to decide
	/// whether leaving needs an exit-room request.
	/// </summary>
	bool bEnterRoom;

	int mapdatasindex;
	int mapId;

	/// <summary>
	/// Room info cached through SetData while no view exists, replayed by GetUIWindowViewBase once
	/// the view loads.
	/// </summary>
	s2c_roominfo m_s2c_roominfo;
	bool bCloseView;

	/// <summary>
	/// 构造函数
	/// </summary>
	public EntertainmentModeCtrl()
	{
		//1v1
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIEntertainmentModeView_mode1v1Btn.ToString(), EntertainmentMode1v1);
		//2v2
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIEntertainmentModeView_mode2v2Btn.ToString(), EntertainmentMode2v2);
		//3v3
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIEntertainmentModeView_mode3v3Btn.ToString(), EntertainmentMode13v3);
		//换赛制
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIEntertainmentModeView_switchoverBtn.ToString(), EntertainmentSwitchover);
		//开始
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIEntertainmentModeView_beganBtn.ToString(), EntertainmentBegan);
		//拒绝
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIEntertainmentModeView_refuseBtn.ToString(), EntertainmentRefuse);
		//接受
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIEntertainmentModeView_acceptBtn.ToString(), EntertainmentAccept);
	}

	/// <summary>_
	/// 娱乐模式 1v1
	/// </summary>
	void EntertainmentMode1v1(object[] p)
	{
		// The cost table is keyed by the next gold-mode entry, so a player with 2 earlier entries
		// looks up row 3.
		int iIndex = CoreGame.Instance.ClientPlayerInstance.GoldModeCount + 1;

		GoldModeCostData costdata = SingletonTable<GoldModeCostTabelMgr>.Instance.GetItem(iIndex);

		// A zero cost always sends the request; otherwise the prompt box opens only when diamonds
		// fall short, e.g. cost 10 with 8 diamonds shows the prompt, while 10 or more sends the
		// request.
		if (costdata.cost != 0 && CoreGame.Instance.ClientPlayerInstance.diamond < costdata.cost)
		{
			//需要扣钱
			UISingleton<PromptboxCtrl>.Instance.SetData(0, 0);
			UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
		}
		else
		{
			NetRequest.Send_EnterBattle_Msg(5);
		}
	}

	/// <summary>
	/// 娱乐模式 2v2
	/// </summary>
	void EntertainmentMode2v2(object[] p)
	{
		// Switches to the room panel before the create-room request so the reply can fill the
		// second box.
		SetBaseBox(false);
		NetRequest.Send_CreateRoom(2);
	}

	/// <summary>
	/// 娱乐模式 3v3
	/// </summary>
	void EntertainmentMode13v3(object[] p)
	{
		SetBaseBox(false);
		NetRequest.Send_CreateRoom(3);
	}

	/// <summary>
	/// 设置是否显示正常界面
	/// </summary>
	void SetBaseBox(bool active)
	{
		m_UIEntertainmentModeView.SetBaseBox_01(active);
		m_UIEntertainmentModeView.SetBaseBox_02(!active);
	}

	/// <summary>
	/// 接收服务器给我的房间信息
	/// </summary>
	public void OnReceiveRoomInfo(s2c_roominfo msg)
	{
		// With no view yet, the message is cached and the window opened; GetUIWindowViewBase then
		// calls back into this method with the cached message.
		if (m_UIEntertainmentModeView == null)
		{
			//界面空
			UISingleton<UIViewUtil>.Instance.OnCloseAll();
			UISingleton<EntertainmentModeCtrl>.Instance.SetData(msg);
			UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIEntertainmentModeView);

			return;
		}

		bEnterRoom = true;

		// An active view replays the particle effect; an inactive one only has its particle object
		// enabled.
		if (m_UIEntertainmentModeView.gameObject.activeSelf)
		{
			m_UIEntertainmentModeView._ParticleSystem.Play();
		}
		else
		{
			m_UIEntertainmentModeView._ParticleSystem.gameObject.SetActive(true);
		}
		hostuserid = msg.hostuserid;

        if (CoreGame.Instance.ClientPlayerInstance.bUser(hostuserid))
        {
            //房主身份
			m_UIEntertainmentModeView.SetNotHostuser(true);
        }
        else
        {
            //非房主身份
            m_UIEntertainmentModeView.SetNotHostuser(false);
        }

 		//当前对应模式 所应用的地图
		mapIds = SingletonTable<EntertainmentModeMapManager>.Instance.GetMapIds(msg.mode);

        //让UI匹配
        m_UIEntertainmentModeView.SetBaseBox_02UI(msg);

		//地图名
		LeveldistrictinfoData data = SingletonTable<LeveldistrictinfoDataManager>.Instance.GetItem(msg.mapid);

		// The map name label is updated only when the map id is found in the table.
		if (data != null)
		{
			m_UIEntertainmentModeView.SetlblDescMap(data.Name);
		}

		//请求好友列表
		NetRequest.Send_get_friendlist(eFriendsTag.FriendList);
	}

	/// <summary>
	/// 接收我当前的好友列表
	/// </summary>
	public void OnReceiveFriends(s2c_syn_friends msg)
	{
		if (m_UIEntertainmentModeView != null)
		{
			m_UIEntertainmentModeView.UpdateFriends(msg);
		}
	}

	/// <summary>
	/// 换赛制
	/// </summary>
	void EntertainmentSwitchover(object[] p)
	{
		if (!CoreGame.Instance.ClientPlayerInstance.bUser(hostuserid))
		{
			return;
		}

		if (Time.time < _LimitTime)
		{
			return;
		}
		_LimitTime = Time.time + _LimitDurationTime;

		// Advances with wraparound: with 3 maps, index 2 becomes 3 and is reset to 0.
		mapdatasindex++;

		if (mapdatasindex >= mapIds.Length)
		{
			mapdatasindex = 0;
		}

		// SetChangeMap copies the chosen id into mapId, which is then sent to the server.
		SetChangeMap();

		NetRequest.Send_ChangeMap(mapId);
	}

	/// <summary>
	/// 开始
	/// </summary>
	void EntertainmentBegan(object[] p)
	{
        if (CoreGame.Instance.ClientPlayerInstance.bUser(hostuserid))
        {
        	//房主直接开始
			NetRequest.Send_EnterBattle_Msg(2);
		}
	}

	/// <summary>
	/// 设置当前地图
	/// </summary>
	void SetChangeMap()
	{
		// Leaves mapId unchanged when there is no map list or the index is out of range, as on a
		// first open before any room info.
		if (mapIds == null)
		{
			return;
		}

		if (mapdatasindex >= mapIds.Length)
		{
			return;
		}

		mapId = mapIds[mapdatasindex];
	}

	/// <summary>
	/// 拒绝
	/// </summary>
	void EntertainmentRefuse(object[] p)
	{

	}

	/// <summary>
	/// 接受
	/// </summary>
	void EntertainmentAccept(object[] p)
	{

	}

	/// <summary>
	///设置数据
	/// </summary>
	public void SetData(s2c_roominfo _s2c_roominfo)
	{
		m_s2c_roominfo = _s2c_roominfo;
	}

	/// <summary>
	/// 打开界面
	/// </summary>
	public void OpenView(UIASSETS_ID type)
	{
		UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
	}

	/// <summary>
	/// 界面回调
	/// </summary>
	void GetUIWindowViewBase(GameObject obj)
	{
		//货币界面隐藏
		UISingleton<CurrencyResCtrl>.Instance.Hide();

		bCloseView = true;

		//设置好友界面类型
		GlobalDataMgr.Instance.m_eFriendsUIType = eFriendsUIType.Entertainment;

		//界面
		m_UIEntertainmentModeView = obj.GetComponent<UIEntertainmentModeView>();

		// With cached room info the view goes straight to the room panel; otherwise it shows the
		// mode selection panel.
		if (m_s2c_roominfo != null)
		{
			OnReceiveRoomInfo(m_s2c_roominfo);
		}
        else
        {
			SetBaseBox(true);
            SetChangeMap();
        }
	}

	/// <summary>
	/// 定时请求好友列表
	/// </summary>
	public void OnUpdate() 
	{
		// Counts down by frame time and requests the friend list every 15 seconds, then resets the
		// countdown.
		intervalTime -= Time.deltaTime;

		if (intervalTime <= 0)
		{
			intervalTime = 15;

			//请求好友列表
			NetRequest.Send_get_friendlist(eFriendsTag.FriendList);
		}
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	public void CloseView(bool _CloseView = false)
	{
		bCloseView = _CloseView;

		if (m_UIEntertainmentModeView != null)
		{
			m_UIEntertainmentModeView.Close();
		}

		// The main menu opens whether or not there was a view to close.
		UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIMainMenuView);	
	}

	public void ResetEmpty()
	{
		// Clearing the cached room info makes the next open show the mode selection panel again.
		bEnterRoom = false;
		m_s2c_roominfo = null;
		m_UIEntertainmentModeView = null;
	}

	/// <summary>
	/// UI退出界面
	/// </summary>
	public void OnBeforeOnBack()
	{
		if (bEnterRoom)
		{
			NetRequest.Send_ExitRoom();
		}
	}
	
	public override void Dispose()
	{
		base.Dispose();
		
		//1v1
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIEntertainmentModeView_mode1v1Btn.ToString(), EntertainmentMode1v1);
		//2v2
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIEntertainmentModeView_mode2v2Btn.ToString(), EntertainmentMode2v2);
		//3v3
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIEntertainmentModeView_mode3v3Btn.ToString(), EntertainmentMode13v3);
		//换赛制
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIEntertainmentModeView_switchoverBtn.ToString(), EntertainmentSwitchover);
		//开始
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIEntertainmentModeView_beganBtn.ToString(), EntertainmentBegan);
		//拒绝
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIEntertainmentModeView_refuseBtn.ToString(), EntertainmentRefuse);
		//接受
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIEntertainmentModeView_acceptBtn.ToString(), EntertainmentAccept);
	}
}
