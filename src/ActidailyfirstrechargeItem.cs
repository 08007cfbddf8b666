/*
 * Fills a daily first-recharge activity panel from activity table row 10, the server's daily
 * charge message and row 1 of the daily first-charge table. Init stores the message and wires the
 * two buttons. SetUI writes the dates, description and title, fills the reward slots, then picks
 * which of three buttons shows from the message state. Recharge opens the gold shop window and the
 * reward button sends a daily charge claim request.
 */
using UnityEngine;
using ZalviTix;

public class ActidailyfirstrechargeItem : MonoBehaviour {
	
	[SerializeField]
	private UILabel           lblActivitydate;
	[SerializeField]
	private UILabel			  lblActivitycontent;
	
	[SerializeField]
	private GameObject         IwantrechargeBtn;
	
	[SerializeField]
	private GameObject         IwantrewardBtn;
	
	[SerializeField]
	private GameObject         areadyrewardBtn;
	[SerializeField]
	private UISprite[]         itemicons;
	[SerializeField]
	private UILabel[]          lblmultiples;
	
	[SerializeField]
	private UILabel[]          lblnames;
	
	private s2c_daily_first_charge m_s2c_daily_first_charge;
	
	public void Init(s2c_daily_first_charge _s2c_daily_first_charge)
	{
		// Stored first because SetUI reaches SetBtnState, which reads this field and would throw
		// on a null reference if it were assigned later.
		m_s2c_daily_first_charge = _s2c_daily_first_charge;
		ActivityData  activitydata = SingletonTable<ActivityDataManager>.Instance.GetItem(10);
		
		SetUI(activitydata);

        UIEventListener.Get(this.IwantrechargeBtn).onClick = OnIwantrecharge;
        UIEventListener.Get(this.IwantrewardBtn).onClick = OnIwantreward;
	}
	
	private void OnIwantrecharge(GameObject go)
	{
		UISingleton<GoldShopCtrl>.Instance.SetData(1);
		UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIGoldShopView);
	}
	
	private void OnIwantreward(GameObject go)
	{
		NetRequest.Send_Get_daily_charge();
	}
	
	private void SetUI(ActivityData  data)
	{
		lblActivitydate.text    = string.Format ("{0}----{1}" , data.begin, data.end);
		lblActivitycontent.text = string.Format ("{0}" ,  data.dscr);
		UISingleton<ActivityCtrl>.Instance.SetActiveTitle(data.name);
		
		OnYuanPackData();
		
		SetBtnState();
	}
	
	private void SetBtnState()
	{
		// Exactly one of the three buttons ends up active: CANNOT_RECEIVE shows recharge,
		// CAN_RECIVE shows claim, and any other state value falls through to the already-claimed
		// button.
		if(m_s2c_daily_first_charge.state == (int)LevelReward.CANNOT_RECEIVE)
		{
			//充值
			IwantrechargeBtn     .gameObject.SetActive(true);
			IwantrewardBtn       .gameObject.SetActive(false);
			areadyrewardBtn      .gameObject.SetActive(false);
		}
		
		else if(m_s2c_daily_first_charge.state == (int)LevelReward.CAN_RECIVE)
		{
			//领取
			IwantrechargeBtn     .gameObject.SetActive(false);
			IwantrewardBtn       .gameObject.SetActive(true);
			areadyrewardBtn      .gameObject.SetActive(false);
		}
		
		else 
		{
			//已经领取
			IwantrechargeBtn     .gameObject.SetActive(false);
			IwantrewardBtn       .gameObject.SetActive(false);
			areadyrewardBtn      .gameObject.SetActive(true);
		}
	}
	
	private void OnYuanPackData()
	{
		Dailyfirstcharge   d = SingletonTable<DailyfirstchargeManager>.Instance.GetItem(1);
		// With no row, every slot keeps what the prefab already shows.
		if(d == null) return;
		
		// Entries are split by semicolons and each is type,id,count; entry i always writes slot i,
		// so the arrays need as many slots as entries. For "a,b,c;d,e" entry 0 fills slot 0 and
		// entry 1, having two parts, leaves slot 1 untouched.
		string[] reward = d.reward.Split(';');
		for(int i = 0; i < reward.Length ; i ++)
		{
			string[] rew = reward[i].Split(',');
			
			if(rew.Length == 3)
			{
				// int.Parse throws on a non-numeric type or id, which stops the remaining slots
				// from being filled.
				int type = int.Parse(rew[0]);
				int id = int.Parse(rew[1]);
				
				// Diamond and gold use fixed sprites with no lookup; the table-backed kinds leave
				// the slot unchanged when the id is not found, as does any unlisted type.
				if(type == (int)RewardType.EM_KIND_DIAMOND)
				{
					// The count is the raw third field text, not parsed, placed after an x.
					lblnames[i].text = string.Format("{0}x{1}" , "钻石" , rew[2]);
					itemicons[i].spriteName = "4";
					itemicons[i].MakePixelPerfect();
					itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
				}
				
				else if (type == (int)RewardType.EM_KIND_ITEM)
				{
					MaterialData  m = SingletonTable<MaterialDataManager>.Instance.GetItem(id);
					if(m != null)
					{
						lblnames[i].text = string.Format("{0}x{1}" , m.name , rew[2]);
						itemicons[i].spriteName = m.icon;
						itemicons[i].MakePixelPerfect();
						itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
					}
				}
				
				else if (type == (int)RewardType.EM_KIND_CARD)
				{
					// Cards are looked up in the same material table as items, so a card id must
					// exist there to show.
					MaterialData  m = SingletonTable<MaterialDataManager>.Instance.GetItem(id);
					if(m != null)
					{
						lblnames[i].text = string.Format("{0}x{1}" , m.name , rew[2]);
						itemicons[i].spriteName = m.icon;
						itemicons[i].MakePixelPerfect();
						itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
					}
				}
				
				else if (type == (int)RewardType.EM_KIND_GOLD)
				{
					lblnames[i].text = string.Format("{0}x{1}" , "金币" , rew[2]);
					itemicons[i].spriteName = "5";
					itemicons[i].MakePixelPerfect();
					itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
				}
				
				else if (type == (int)RewardType.EM_KIND_FITTING)
				{
					FittingData  f = SingletonTable<FittingDataManager>.Instance.GetItem(id);
					if(f != null)
					{
						lblnames[i].text = string.Format("{0}x{1}" , f.name , rew[2]);
						itemicons[i].spriteName = f.icon;
						itemicons[i].MakePixelPerfect();
						itemicons[i].gameObject.transform.localScale = Vector3.one * 0.9f;
					}
				}
				else if (type == (int)RewardType.EM_KIND_ITEM_BUMPERCAR)
				{
					BumperCarAttribute  f = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(id);
					if(f != null)
					{
						// Bumper cars show only the name with no count, and their icon is scaled
						// to 0.6 instead of the 0.9 used for every other kind.
						lblnames[i].text = string.Format("{0}" , f.name);
						itemicons[i].spriteName = f.UIShowIcon;
						itemicons[i].MakePixelPerfect();
						itemicons[i].gameObject.transform.localScale = Vector3.one * 0.6f;
					}
				}
			}
		}
	}
}
