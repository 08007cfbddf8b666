/*
 * Shows the room matching window with the friend list and an online count, and turns its start and
 * close buttons into named dispatcher events. UpdateFriends loads friends from a server message
 * into the list content. OnUpdate asks RoomMatchingCtrl for a fresh friend update every 15
 * seconds.
 */
using System;
using System.Collections.Generic;
using ZalviTix;
using UnityEngine;

public class UIRoomMatchingView : UIWindowViewBase
{
	[SerializeField]
	public GameObject beganBtn;
	[SerializeField]
	private GameObject CloseBtn;
	[SerializeField]
	private UILabel lblOnlineNumber;
	public List<HeadPortraitItem> HeadPortraitItemList;
	public GameObject guideDefaultObj;
	[SerializeField]
	private UIScrollView scrollView;
	[SerializeField]
	private AdvenceListContent AdvenceList;
	public GameObject RightBox;
	private int Online;
	/// <summary>
	/// Seconds until the next friend refresh request. It counts down by frame time and is set back
	/// to 15 on each request.
	/// </summary>
	private float intervalTime = 15f;
	protected override void OnStart()
	{
		base.OnStart();
		UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIRoomMatchingView, this);
	}
	protected override void OnGetBtnClick(GameObject go)
	{
		if (this.beganBtn != null && go.name.Equals(this.beganBtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRoomMatchingView_beganBtn");
		}
		else if (this.CloseBtn != null && go.name.Equals(this.CloseBtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRoomMatchingView_CloseBtn");
		}
	}
	public void UpdateFriends(s2c_syn_friends msg)
	{
		List<object> list = new List<object>();
		if (msg.infoss == null)
		{
			this.lblOnlineNumber.text = "0/0";
			return;
		}
		stFrindInfo[] infoss = msg.infoss;
		this.Online = 0;
		for (int i = 0; i < infoss.Length; i++)
		{
			list.Add(infoss[i]);
			// Any nonzero onlineState counts as online. For example, three friends with states 1,
			// 0 and 2 give 2/3.
			if (infoss[i].onlineState != 0)
			{
				this.Online++;
			}
		}
		this.AdvenceList.setData(list);
		this.lblOnlineNumber.text = string.Format("{0}/{1}", this.Online, infoss.Length);
		this.scrollView.ResetPosition();
		// Sets the panel clip and the scroll view position to fixed values after ResetPosition,
		// replacing where the reset placed them.
		this.scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -142f);
		this.scrollView.transform.localPosition = new Vector3(59f, 65.4f, 0f);
	}
	protected override void OnUpdate()
	{
		base.OnUpdate();
		this.intervalTime -= Time.deltaTime;
		if (this.intervalTime <= 0f)
		{
			this.intervalTime = 15f;
			UISingleton<RoomMatchingCtrl>.Instance.UpdateTypeFriends();
		}
	}
	protected override void OnOpen()
	{
	}
}
