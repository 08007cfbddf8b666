/*
 * Shows one of two prompt panels: a battle invitation from another player, or a confirmation to
 * delete a friend. Its four buttons are matched by name and turned into dispatcher events.
 * SetInvitationBattleUI fills the invite panel from the server message, using the head icon and
 * fraction position tables. On destroy, RoomPromptboxCtrl runs its own cleanup.
 */
using System;
using ZalviTix;
using UnityEngine;

public class UIRoomPromptboxView : UIWindowViewBase
{
	[SerializeField]
	private GameObject InvitationBattle;
	[SerializeField]
	private GameObject Deletefriends;
	[SerializeField]
	private GameObject Btn_refuse;
	[SerializeField]
	private GameObject Btn_accept;
	[SerializeField]
	private GameObject Btn_Delete;
	[SerializeField]
	private GameObject Btn_cancel;
	[SerializeField]
	private UISprite icondangrading;
	[SerializeField]
	private UISprite iconhead;
	[SerializeField]
	private UILabel lbldangradingText;
	[SerializeField]
	private UILabel lbmodel;
	[SerializeField]
	private UILabel lbback;
	[SerializeField]
	private UILabel lblplayername;
	[SerializeField]
	private UILabel lblDeleteplayername;
	protected override void OnGetBtnClick(GameObject go)
	{
		if (this.Btn_refuse != null && go.name.Equals(this.Btn_refuse.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRoomPromptboxView_Btn_refuse");
		}
		else if (this.Btn_accept != null && go.name.Equals(this.Btn_accept.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRoomPromptboxView_Btn_accept");
		}
		else if (this.Btn_Delete != null && go.name.Equals(this.Btn_Delete.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRoomPromptboxView_Btn_Delete");
		}
		else if (this.Btn_cancel != null && go.name.Equals(this.Btn_cancel.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIRoomPromptboxView_Btn_cancel");
		}
	}
	public void SetDeletefriends(string name)
	{
		// Each setter shows its own panel and hides the other, so only one is visible after a
		// call.
		this.InvitationBattle.SetActive(false);
		this.Deletefriends.SetActive(true);
		this.lblDeleteplayername.text = name;
	}
	public void SetInvitationBattleUI(s2c_beinvited _s2c_beinvited)
	{
		// A null message leaves both panels as they were.
		if (_s2c_beinvited == null)
		{
			return;
		}
		this.InvitationBattle.SetActive(true);
		this.Deletefriends.SetActive(false);
		HeadIconData item = SingletonTable<HeadIconManager>.Instance.GetItem(_s2c_beinvited.info.headid);
		Fractionposition fractionposition;
		// A duan of 0 falls back to entry 101. This lookup and the head icon lookup must both
		// return rows for the sprite and label assignments below.
		if (_s2c_beinvited.info.duan == 0)
		{
			fractionposition = SingletonTable<FractionpositionManager>.Instance.GetItem(101);
		}
		else
		{
			fractionposition = SingletonTable<FractionpositionManager>.Instance.GetItem(_s2c_beinvited.info.duan);
		}
		this.iconhead.spriteName = item.resource_name_middle;
		this.icondangrading.spriteName = fractionposition.resname;
		this.lbldangradingText.text = fractionposition.position;
		this.lblplayername.text = _s2c_beinvited.info.name;
		// Mode 0 shows 3对3 with the group mode label. Modes 1 to 3 show the entertainment mode
		// label with N对N, so mode 2 gives 2对2. Any other nonzero mode sets the entertainment label
		// but leaves the mode text from the previous invite.
		if (_s2c_beinvited.mode == 0)
		{
			this.lbmodel.text = "3对3";
			this.lbback.text = "分组模式";
		}
		else
		{
			this.lbback.text = "娱乐模式";
			if (_s2c_beinvited.mode == 1)
			{
				this.lbmodel.text = string.Format("{0}对{1}", 1, 1);
			}
			else if (_s2c_beinvited.mode == 2)
			{
				this.lbmodel.text = string.Format("{0}对{1}", 2, 2);
			}
			else if (_s2c_beinvited.mode == 3)
			{
				this.lbmodel.text = string.Format("{0}对{1}", 3, 3);
			}
		}
	}
	protected override void OnOpen()
	{
	}
	protected override void BeforeOnDestroy()
	{
		base.BeforeOnDestroy();
		UISingleton<RoomPromptboxCtrl>.Instance.BeforeOnDestroy();
	}
}
