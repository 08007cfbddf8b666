/*
 * Drives the rank list window. Button clicks become named dispatcher events, and the controller
 * pushes data in through the public setters. SetUI hands rank rows to the list content.
 * SetUIRemainingtime shows a countdown label that OnUpdate redraws about once per second, and
 * SetUIEmpty switches to the finished layout with the player's own rank. The highlighted tab is
 * tracked in targetobj so that switching tabs turns the previous one off. On destroy, the ranklist
 * controller is told to clean up and reset to the current-season tab.
 */
using System;
using System.Collections.Generic;
using ZalviTix;
using DG.Tweening;
using UnityEngine;

public class UIRanklistView : UIWindowViewBase
{
	[SerializeField]
	private GameObject currseasonbtn;
	[SerializeField]
	public GameObject badgeshopbtn;
	[SerializeField]
	private GameObject receiveawardbtn;
	[SerializeField]
	private GameObject AlreadyReceiveawardbtn;
	[SerializeField]
	private GameObject rankrulebtn;
	[SerializeField]
	private UIScrollView scrollView;
	[SerializeField]
	private AdvenceListContent AdvenceList;
	[SerializeField]
	private GameObject Currseason;
	[SerializeField]
	private UILabel lblremainingtime;
	[SerializeField]
	private GameObject lblcountdowmover;
	[SerializeField]
	private UILabel lblNoDataDesc;
	[SerializeField]
	private GameObject Bottombox;
	[SerializeField]
	private UILabel lblMyRank;
	[SerializeField]
	private GameObject receiveawardGrayBackground;
	[SerializeField]
	public GameObject UIRankPlayerInfoFrame;
	[SerializeField]
	private GameObject NoRankTipRoot;
	[SerializeField]
	private GameObject rankingAwardRule;
	[SerializeField]
	private UILabel lblmessage;
	[SerializeField]
	private GameObject btnclose;
	[SerializeField]
	private UILabel lblbadgecount;
	[SerializeField]
	public ShopBadgeView m_ShopBadgeView;
	[SerializeField]
	private GameObject rankrankingbox;
	public GameObject guideDefaultObj;
	public Animation ItemGridAnimation;
	public GameObject ranktipbtn;
	public GameObject Rankrewardbox;
	/// <summary>
	/// Tab whose toggle is currently on. It is null until SetBtnStartingState first runs, so the
	/// first SetToggle has nothing to switch off.
	/// </summary>
	private GameObject targetobj;
	private int targetIndex = 1;
	/// <summary>
	/// Value stored by SetUIRemainingtime. GetTimeFormatOut reads it as a day count, and zero or
	/// less stops the label from being redrawn.
	/// </summary>
	private int m_remainingtime;
	/// <summary>
	/// Time.time after which OnUpdate may redraw the countdown. It starts at 0, so the first frame
	/// redraws at once.
	/// </summary>
	private float countdowntime;
	protected override void OnStart()
	{
		base.OnStart();
		UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIRanklistView, this);
		// The rule panel's close button is wired directly here instead of through OnClickBtn, so
		// it only hides the award rule panel and dispatches nothing.
		UIEventListener.Get(this.btnclose).onClick = new UIEventListener.VoidDelegate(this.OnCloseRule);
	}
	protected override void OnOpen()
	{
	}
	protected override void OnClickBtn(GameObject go)
	{
		// Buttons are matched by GameObject name, ignoring case under the current culture. A null
		// field is skipped so an unassigned button never matches, and the first matching branch
		// wins.
		if (this.currseasonbtn != null && go.name.Equals(this.currseasonbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRanklistView_currseasonbtn");
		}
		else if (this.badgeshopbtn != null && go.name.Equals(this.badgeshopbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRanklistView_badgeshopbtn");
		}
		else if (this.ranktipbtn != null && go.name.Equals(this.ranktipbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRanklistView_ranktipbtn");
		}
		else if (this.rankrulebtn != null && go.name.Equals(this.rankrulebtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRanklistView_rankrulebtn");
		}
	}
	protected override void OnUpdate()
	{
		// Limits the countdown redraw to once per second of game time instead of every frame.
		if (Time.time > this.countdowntime)
		{
			this.Onshowremainingtime();
			this.countdowntime = Time.time + 1f;
		}
	}
	public void SetBtnStartingState(Ranklisttype _Ranklisttype)
	{
		switch (_Ranklisttype)
		{
		case Ranklisttype.currseasonbtn:
			this.SetToggle(this.currseasonbtn);
			break;
		case Ranklisttype.badgeshopbtn:
			this.SetToggle(this.badgeshopbtn);
			break;
		}
	}
	/// <summary>
	/// Turns the previous tab off before turning obj on. Both objects need a UIMyToggle component
	/// for the SetToggle calls to work.
	/// </summary>
	private void SetToggle(GameObject obj)
	{
		if (this.targetobj != null)
		{
			this.targetobj.GetComponent<UIMyToggle>().SetToggle(false);
		}
		obj.GetComponent<UIMyToggle>().SetToggle(true);
		this.targetobj = obj;
	}
	public void SetUI(rankdata[] datas)
	{
		this.ShowCurrseason(datas);
	}
	/// <summary>
	/// Active-season layout: hides the bottom rank box and the over label, shows the countdown,
	/// then stores time and draws it at once instead of waiting for the next OnUpdate tick.
	/// </summary>
	public void SetUIRemainingtime(int time)
	{
		this.Bottombox.SetActive(false);
		this.lblcountdowmover.gameObject.SetActive(false);
		this.lblremainingtime.gameObject.SetActive(true);
		this.SetSwitchover(0);
		this.m_remainingtime = time;
		this.Onshowremainingtime();
	}
	public void SetUIEmpty(int myrank)
	{
		this.SetSwitchover(1);
		this.lblcountdowmover.gameObject.SetActive(true);
		this.lblremainingtime.gameObject.SetActive(false);
		this.SetUIMyRank(myrank);
	}
	private void SetUIMyRank(int myrank)
	{
		this.Bottombox.SetActive(true);
		// Rank 0 or any rank above 100 hides both award buttons and shows the gray background. For
		// example, 150 or 0 shows it grayed, while rank 5 leaves the buttons as they were last
		// set, such as by SetReceiveawardGrayBackground.
		if (myrank > 100 || myrank == 0)
		{
			this.AlreadyReceiveawardbtn.SetActive(false);
			this.receiveawardbtn.SetActive(false);
			this.receiveawardGrayBackground.SetActive(true);
		}
		this.lblMyRank.text = string.Format("{0}", myrank);
	}
	public void Setlblbadgecount(int value)
	{
		this.lblbadgecount.text = string.Format("{0}", value);
	}
	/// <summary>
	/// Shows or hides the gray background and the receive button together.
	/// </summary>
	public void SetReceiveawardGrayBackground(bool active)
	{
		this.receiveawardGrayBackground.SetActive(active);
		this.receiveawardbtn.SetActive(active);
	}
	private void OnCloseRule(GameObject go)
	{
		this.SetRankingAwardRule(false);
	}
	/// <summary>
	/// Refills the rule text from message entry 3008 on every call, including when hiding. The
	/// lookup must return an entry for Message to be read.
	/// </summary>
	public void SetRankingAwardRule(bool active)
	{
		MessageInfo item = SingletonTable<MessageInfoManager>.Instance.GetItem(3008);
		this.lblmessage.text = string.Format("{0}", item.Message);
		this.rankingAwardRule.SetActive(active);
	}
	private void Onshowremainingtime()
	{
		// Zero or negative remaining time leaves the label's last text in place.
		if (this.m_remainingtime <= 0)
		{
			return;
		}
		string timeFormatOut = this.GetTimeFormatOut(this.m_remainingtime);
		if (this.lblremainingtime != null)
		{
			this.lblremainingtime.text = string.Format("{0}", timeFormatOut);
		}
	}
	/// <summary>
	/// Values above 1 are shown as whole days, so 3 gives 3天. For 1 or less, the wall clock
	/// decides. Before 23:00 it shows 24 minus the current hour, so 15:40 gives 9小时. From 23:00 on
	/// it shows 60 minus the current minute, so 23:45 gives 15分钟.
	/// </summary>
	private string GetTimeFormatOut(int day)
	{
		string text = string.Empty;
		if (day > 1)
		{
			text = string.Format("{0}天", day);
		}
		else
		{
			DateTime now = DateTime.Now;
			int hour = now.Hour;
			if (hour < 23)
			{
				int hoursLeft = 24 - hour;
				text = string.Format("{0}小时", hoursLeft);
			}
			else
			{
				int minutesLeft = 60 - now.Minute;
				text = string.Format("{0}分钟", minutesLeft);
			}
		}
		return text;
	}
	private string GetTimeFormat(int time)
	{
		int secondsPerDay = 86400;
		int secondsPerHour = 3600;
		int secondsPerMinute = 60;
		int days = time / secondsPerDay;
		int secondsOfDay = time % secondsPerDay;
		int hours = secondsOfDay / secondsPerHour;
		int secondsOfHour = time % secondsPerHour;
		int minutes = secondsOfHour / secondsPerMinute;
		int seconds = time % secondsPerMinute;
		string text = string.Empty;
		if (hours > 0)
		{
			if (days > 0)
			{
				text += string.Format("{0}天", days);
			}
			if (hours >= 10)
			{
				text += string.Format("{0}小时", hours);
			}
			else if (hours > 0 && hours < 10)
			{
				text += string.Format("0{0}小时", hours);
			}
		}
		else
		{
			if (minutes > 0)
			{
				text += string.Format("{0}分钟", minutes);
			}
			if (seconds >= 10)
			{
				text += string.Format("{0}秒", seconds);
			}
			else if (seconds > 0 && seconds < 10)
			{
				text += string.Format("0{0}秒", seconds);
			}
		}
		return text;
	}
	/// <summary>
	/// A null or empty array shows the no-rank tip. A non-empty array hides the tip only if it is
	/// currently active in the hierarchy.
	/// </summary>
	private void ShowCurrseason(rankdata[] datas)
	{
		if (datas == null || datas.Length == 0)
		{
			this.NoRankTipRoot.SetActive(true);
		}
		else if (this.NoRankTipRoot.activeInHierarchy)
		{
			this.NoRankTipRoot.SetActive(false);
		}
		List<object> list = new List<object>();
		// A null array still clears the list with an empty set, but it returns before the scroll
		// position is reset. An empty array goes on and resets it.
		if (datas == null)
		{
			this.AdvenceList.setData(list);
			return;
		}
		for (int i = 0; i < datas.Length; i++)
		{
			list.Add(datas[i]);
		}
		this.AdvenceList.setData(list);
		this.scrollView.ResetPosition();
	}
	/// <summary>
	/// Indices 0 and 1 both show the current-season panel and 2 hides it. Any other value leaves
	/// the panel unchanged.
	/// </summary>
	private void SetSwitchover(short index)
	{
		if (index == 1)
		{
			this.Currseason.SetActive(true);
		}
		else if (index == 0)
		{
			this.Currseason.SetActive(true);
		}
		else if (index == 2)
		{
			this.Currseason.SetActive(false);
		}
	}
	private void SetBtnClickState(int indexp)
	{
	}
	/// <summary>
	/// Tells the ranklist controller to clean up and sets its list type back to the current-season
	/// tab.
	/// </summary>
	protected override void BeforeOnDestroy()
	{
		UISingleton<RanklistCtrl>.Instance.OnDestoryRank();
		UISingleton<RanklistCtrl>.Instance.SetRanklisttype(Ranklisttype.currseasonbtn);
	}
}
