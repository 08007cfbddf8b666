/*
 * Fills a single-recharge activity panel from activity record 3, and its button opens the gold
 * shop window.
 */
using UnityEngine;

public class ActisinglerechargeItem: MonoBehaviour
{
	[SerializeField]
	private UILabel				lblActivitydate;
	
	[SerializeField]
	private UILabel				lblActivitycontent;
	
	[SerializeField]
	private UILabel				lblrechargevalue;

	[SerializeField]
	private UILabel				lblpackbackvalue;

	[SerializeField]
	private GameObject			gotoechargeBtn;

	private int				m_rmb;

	public void Init(int rmb)
	{
		// SetRMB must run before SetUI, because SetUI reads m_rmb for the labels.
		this.SetRMB (rmb);
		UIEventListener.Get (this.gotoechargeBtn).onClick = this.OnGotoecharge;
		ActivityData data = SingletonTable<ActivityDataManager>.Instance.GetItem (3);
		SetUI (data);
	}

	/// <summary>
	/// Only stores the amount; the labels change only when SetUI runs from Init.
	/// </summary>
	public void SetRMB(int rmb)
	{
		m_rmb = rmb;
	}

	void OnGotoecharge( GameObject go )
	{
		UISingleton<GoldShopCtrl>.Instance.SetData(1);
		UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIGoldShopView);
	}

	private void SetUI(ActivityData data)
	{
		this.lblActivitydate.text = string.Format ("{0}----{1}",data.begin,data.end);
		this.lblActivitycontent.text = string.Format ("{0}",data.dscr);
		this.lblrechargevalue.text = string.Format ("{0}", this.m_rmb);
		// The second label shows double the amount, so an amount of 30 shows 60.
		this.lblpackbackvalue.text = string.Format ("{0}", this.m_rmb * 2);
		UISingleton<ActivityCtrl>.Instance.SetActiveTitle (data.name);
	}
}
