/*
 * Drives the leaderboard window, which has a current-season tab and a badge shop tab.
 * SetRanklisttype picks the starting tab, and OpenView's callback caches the view, hides the
 * currency bar and applies that tab; OnDestoryRank shows the bar again. The current-season tab
 * sends a leaderboard request whose reply arrives in ReceiveRankData, which stores the array by
 * ranktype and fills the view. Claiming the last-season reward sends a request, and
 * ReceiveRankaward turns the reply into reward popup entries.
 */
using ZalviTix;

public class RanklistCtrl : UISingleton<RanklistCtrl>, ISystemCtrl
{
	public UIRanklistView m_UIRanklistView;
	private rankdata[] m_curr_ceason_datas;
	private rankdata[] m_last_ceason_datas;
	private rankdata[] m_endless_ceason_datas;
	/// <summary>
	/// Set to 1 when current-season data arrives and to 2 when last-season data arrives.
	/// </summary>
	public byte targetseasonrank;

	private Ranklisttype m_Ranklisttype;
	private bool isplayer;

	private int recv_award;

	public RanklistCtrl()
	{
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRanklistView_currseasonbtn", RanklistCurrseason);
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRanklistView_badgeshopbtn", Ranklistbadgeshop);
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRanklistView_receiveawardbtnbtn", RanklistReceiveaward);
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRanklistView_ranktipbtn", RanklistRanktipbtn);
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRanklistView_rankrulebtn", OnRankrule);
	}

	void OnRankrule(object[] p)
	{
		if (m_UIRanklistView != null)
		{
			m_UIRanklistView.SetRankingAwardRule(true);
		}
	}

	void RanklistRanktipbtn(object[] p)
	{
		// There is no null check, so this assumes the window is open.
		m_UIRanklistView.Rankrewardbox.SetActive(true);
	}

	///奖励
	void RanklistReceiveaward(object[] p)
	{
        // Only sends the claim; ReceiveRankaward handles the reply.
        NetRequest.Send_Rank_last_receiveaward();
	}

	public void ReceiveRankaward(s2c_rank_last_receiveaward msg)
	{
		// The popup opens with the reward list before the claim button is switched off.
		AddRankaward(msg);
		UISingleton<BattleRewardCtrl>.Instance.BReward = true;
		m_UIRanklistView.SetReceiveawardGrayBackground(false);
	}

	void AddRankaward(s2c_rank_last_receiveaward msg)
	{
		// Adds one entry per non-zero reward. If gold, diamond and carId are all zero, the popup
		// still opens with an empty list. For example, gold 500, diamond 0 and carId 0 give a
		// single gold entry with num 500.
		System.Collections.Generic.List<attleAwardData> _attleAwardDatas = new System.Collections.Generic.List<attleAwardData>();


		if (msg.gold > 0)
		{
			attleAwardData attleAwardData = new attleAwardData();
			attleAwardData.titlename = "金币";
			attleAwardData.spritename = "5";
			attleAwardData.num = msg.gold;
			_attleAwardDatas.Add(attleAwardData);

			UmengAnalytics.GetGold("排行榜奖励获得金币", attleAwardData.num);
		}

		if (msg.diamond > 0)
		{
			attleAwardData attleAwardData = new attleAwardData();
			attleAwardData.titlename = "钻石";
			attleAwardData.spritename = "4";
			attleAwardData.num = msg.diamond;
			_attleAwardDatas.Add(attleAwardData);

			UmengAnalytics.GetGem("排行榜奖励获得钻石", attleAwardData.num);
		}

		// When no shop row matches the car ID, the fallback looks the ID up as a shop item ID.
		if (msg.carId != 0)
		{
			ShopData _ShopData = SingletonTable<ShopDataManager>.Instance.GetItemByCarID(msg.carId);
			if (_ShopData == null)
			{
				_ShopData = SingletonTable<ShopDataManager>.Instance.GetItem(msg.carId);
			}
			// If neither lookup finds a row, the car reward adds no entry.
			if (_ShopData != null)
			{
				attleAwardData attleAwardData = new attleAwardData();
				attleAwardData.titlename = _ShopData.name;
				attleAwardData.spritename = _ShopData.ResName;
				attleAwardData.num = 1;
				_attleAwardDatas.Add(attleAwardData);
			}
		}

		UISingleton<BattleRewardCtrl>.Instance.OpenLuckyReward(_attleAwardDatas);
	}

	///当前赛季
	void RanklistCurrseason(object[] p)
	{
        // The request only fetches data; the rows are filled later when ReceiveRankData handles
        // the reply.
        NetRequest.Send_Rank_curr_leaderboard();
		m_UIRanklistView.SetBtnStartingState(Ranklisttype.currseasonbtn);
	}

	///徽章商店
	void Ranklistbadgeshop(object[] p)
	{
		m_UIRanklistView.SetBtnStartingState(Ranklisttype.badgeshopbtn);
		m_UIRanklistView.m_ShopBadgeView.Init();
	}

	///刷新徽章商店
	public void OnFreshenShopBadge()
	{
		if (m_UIRanklistView == null)
		{
			return;
		}

		m_UIRanklistView.m_ShopBadgeView.Init();
	}

	public void SetData(s2c_ranklistdata s2c_ranklistdata)
	{

	}

	public void SetRanklisttype(Ranklisttype _ranklisttype)
	{
		m_Ranklisttype = _ranklisttype;
	}

	public void OpenView(UIASSETS_ID type)
	{
		UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
	}

	void GetUIWindowViewBase(UnityEngine.GameObject obj)
	{
		UISingleton<CurrencyResCtrl>.Instance.Hide();
		m_UIRanklistView = obj.GetComponent<UIRanklistView>();
		Setbadgecount();
		OnSwitch();
	}

	void OnSwitch()
	{
		if (m_UIRanklistView != null)
		{
			m_UIRanklistView.SetBtnStartingState(m_Ranklisttype);
		}
	}

	public void Setbadgecount()
	{
		if (m_UIRanklistView == null)
		{
			return;
		}

		// Only the two known tabs get their own setup. For any other value, only the badge count
		// and shop below are updated.
		switch (m_Ranklisttype)
		{
			case Ranklisttype.currseasonbtn:
                NetRequest.Send_Rank_curr_leaderboard();
				m_UIRanklistView.SetBtnStartingState(Ranklisttype.currseasonbtn);
				break;
			case Ranklisttype.badgeshopbtn:
				m_UIRanklistView.SetBtnStartingState(Ranklisttype.badgeshopbtn);
				m_UIRanklistView.m_ShopBadgeView.Init();
				break;
		}
		if (m_UIRanklistView != null)
		{
			m_UIRanklistView.Setlblbadgecount(CoreGame.Instance.ClientPlayerInstance.badge);
			m_UIRanklistView.m_ShopBadgeView.Init();
		}
	}

	public void ReceiveRankData(s2c_ranklistdata msg)
	{
		m_UIRanklistView.ItemGridAnimation.Play();
		// A ranktype of 1 routes to the current season and 0 to the last season; any other value
		// only replays the grid animation.
		if (msg.ranktype == 1)
		{
			ReceiveRank_curr_leaderboard(msg);
		}
		else if (msg.ranktype == 0)
		{
			ReceiveRank_last_leaderboard(msg);
		}
	}

	void ReceiveRank_curr_leaderboard(s2c_ranklistdata msg)
	{
		targetseasonrank = 1;
		m_curr_ceason_datas = msg.datas;
		// Only current-season data shows the remaining days. Last-season data instead passes the
		// player's own rank to SetUIEmpty.
		m_UIRanklistView.SetUIRemainingtime(msg.seasonLeftDay);
		m_UIRanklistView.SetUI(m_curr_ceason_datas);
	}


	void ReceiveRank_last_leaderboard(s2c_ranklistdata msg)
	{
		targetseasonrank = 2;
		m_last_ceason_datas = msg.datas;

		m_UIRanklistView.SetUIEmpty(msg.myrank);
		m_UIRanklistView.SetUI(m_last_ceason_datas);
	}

	/// <summary>
	/// A linear search that returns the 1-based position of uid, or 0 when uid is absent or the
	/// array is empty, and stores that row's recv_award as a side effect. For example, a uid at
	/// index 2 returns 3.
	/// </summary>
	int GetMyRank(rankdata[] datas, int uid)
	{
		int rank = 0;
		for (int i = 0; i < datas.Length; i++)
		{
			if (uid == datas[i].uid)
			{
				rank = i + 1;
				recv_award = datas[i].recv_award;
				break;
			}
		}

		return rank;
	}

	public void ReceivePlayerInfo(s2c_minPlayerInfo data)
	{
		// Ignored while the leaderboard is closed. Otherwise an open player info view is refreshed
		// in place; if none is open, the data is staged and the view is opened.
		if (m_UIRanklistView == null)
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

	public void OnDestoryRank()
	{
		isplayer = false;
		UISingleton<CurrencyResCtrl>.Instance.Show();
	}

	public override void Dispose()
	{
		base.Dispose();
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRanklistView_currseasonbtn", RanklistCurrseason);
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRanklistView_badgeshopbtn", Ranklistbadgeshop);
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRanklistView_receiveawardbtnbtn", RanklistReceiveaward);
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRanklistView_ranktipbtn", RanklistRanktipbtn);
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRanklistView_rankrulebtn", OnRankrule);
	}
}
