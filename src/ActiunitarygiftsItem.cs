/*
 * Shows a one-time charge offer. Init stores the server's charge state, fills labels from activity
 * record 7 and reward row 1, and wires the recharge and claim buttons. The charged field picks
 * which of three buttons is visible, and the reward string is parsed into icon and name slots.
 */
using System;
using UnityEngine;
using ZalviTix;

public class ActiunitarygiftsItem : MonoBehaviour 
{
	[SerializeField]
	private UILabel		lblActivitydate;
	
	[SerializeField]
	private UILabel		lblActivitycontent;

	[SerializeField]
	private GameObject	IwantrechargeBtn;
	
	[SerializeField]
	private GameObject	IwantrewardBtn;

	[SerializeField]
	private GameObject	areadyrewardBtn;

	[SerializeField]
	private UISprite[]	itemicons;

	[SerializeField]
	private UILabel[]	lblmultiples;

	[SerializeField]
	private UILabel[]	lblnames;

	private s2c_1yuan_charge	m_s2c_1yuan_charge;

	public void Init(s2c_1yuan_charge _s2c_1yuan_charge)
	{
		// The snapshot is stored before SetUI runs, because SetBtnState reads it there.
		this.m_s2c_1yuan_charge = _s2c_1yuan_charge;
		ActivityData data = SingletonTable<ActivityDataManager>.Instance.GetItem (7);
		SetUI (data);
		UIEventListener.Get (this.IwantrechargeBtn).onClick = this.OnIwantrecharge;
		UIEventListener.Get (this.IwantrewardBtn).onClick = this.OnIwantreward;
	}

	private void OnIwantrecharge( GameObject go)
	{
		UISingleton<PromptboxCtrl>.Instance.OnRMBSureBuy (101);
	}

	private void OnIwantreward(GameObject go)
	{
		// Only sends the claim request; this handler changes no buttons itself.
		NetRequest.Send_player_get_1yuanpack ();
	}

	private void SetUI(ActivityData data)
	{
		this.lblActivitydate.text = string.Format ("{0}----{1}",data.begin,data.end);
		this.lblActivitycontent.text = string.Format ("{0}",data.dscr);
		UISingleton<ActivityCtrl>.Instance.SetActiveTitle (data.name);
		OnYuanPackData ();
		SetBtnState ();
	}

	private void SetBtnState()
	{
		// A value of 0 shows the recharge button, 1 shows the claim button, and any other value
		// shows the third button.
		if (this.m_s2c_1yuan_charge.charged == 0) {
			this.IwantrechargeBtn.SetActive(true);
			this.IwantrewardBtn.SetActive(false);
			this.areadyrewardBtn.SetActive(false);
		}
		else if(this.m_s2c_1yuan_charge.charged == 1)
		{
			this.IwantrechargeBtn.SetActive(false);
			this.IwantrewardBtn.SetActive(true);
			this.areadyrewardBtn.SetActive(false);
		}
		else
		{
			this.IwantrechargeBtn.SetActive(false);
			this.IwantrewardBtn.SetActive(false);
			this.areadyrewardBtn.SetActive(true);
		}
	}

	/// <summary>
	/// Parses give as entries separated by ';', each of the form type,id,count. Entry i fills slot
	/// i, so more entries than the icon and label arrays hold would index past their ends.
	/// </summary>
	private void OnYuanPackData()
	{
		OneYuanPack1 data = SingletonTable<OneYuanPack1Manager>.Instance.GetItem (1);
		if (data == null) {
			return;
		}
		string[] goodset = data.give.Split(';');
		for (int i = 0; i < goodset.Length; i++) 
		{
			string[] goods = goodset[i].Split(',');
			// Entries without exactly three fields are skipped and leave their slot as it was;
			// int.Parse throws on a non-numeric type or id.
			if(goods.Length == 3)
			{
				int goodtype = int.Parse(goods[0]);
				int goodid = int.Parse(goods[1]);
				// Types 1 and 2 use a fixed sprite and name, 3 and 4 look the id up in the
				// material table, 5 in the fitting table and 6 in BumperCarAttributeManager. A
				// missing row leaves the slot untouched.
				if(goodtype == 2)
				{
					// The count field is shown as written, unparsed, so an entry 2,0,50 shows the
					// fixed name followed by x50.
					this.lblnames[i].text = string.Format("{0}x{1}","钻石",goods[2]);
					this.itemicons[i].spriteName = "4";
					this.itemicons[i].MakePixelPerfect();
					this.itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
				}
				else if(goodtype == 3)
				{
					MaterialData data0 = SingletonTable<MaterialDataManager>.Instance.GetItem(goodid);
					if(data0 != null)
					{
						this.lblnames[i].text = string.Format("{0}x{1}",data0.name,goods[2]);
						this.itemicons[i].spriteName = data0.icon;
						this.itemicons[i].MakePixelPerfect();
						this.itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
					}
				}
				else if(goodtype == 4)
				{
					MaterialData data1 = SingletonTable<MaterialDataManager>.Instance.GetItem(goodid);
					if(data1 != null)
					{
						this.lblnames[i].text = string.Format("{0}x{1}",data1.name,goods[2]);
						this.itemicons[i].spriteName = data1.icon;
						this.itemicons[i].MakePixelPerfect();
						this.itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
					}
				}
				else if(goodtype == 1)
				{
					this.lblnames[i].text = string.Format("{0}x{1}","金币",goods[2]);
					this.itemicons[i].spriteName = "5";
					this.itemicons[i].MakePixelPerfect();
					this.itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
				}
				else if(goodtype == 5)
				{
					FittingData data2 = SingletonTable<FittingDataManager>.Instance.GetItem(goodid);
					if(data2 != null)
					{
						this.lblnames[i].text = string.Format("{0}x{1}",data2.name,goods[2]);
						this.itemicons[i].spriteName = data2.icon;
						this.itemicons[i].MakePixelPerfect();
						this.itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
					}
				}
				else if(goodtype == 6)
				{
					BumperCarAttribute data3 = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(goodid);
					if(data3 != null)
					{
						// Type 6 shows the name without a count and scales the icon to 0.6 instead
						// of 0.9.
						this.lblnames[i].text = string.Format("{0}",data3.name);
						this.itemicons[i].spriteName = data3.UIShowIcon;
						this.itemicons[i].MakePixelPerfect();
						this.itemicons[i].gameObject.transform.localScale = Vector3.one * 0.6f;
					}
				}
			}
		}
	}
}
