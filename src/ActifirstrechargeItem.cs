/*
 * Fills a first-recharge activity panel from activity table row 5 and the first six diamond
 * entries of the gold shop table, and opens the gold shop window when its button is clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalviTix;
public class ActifirstrechargeItem : MonoBehaviour {


	private int state;

	[SerializeField]
	private UILabel           lblActivitydate;
	[SerializeField]
	private UILabel			  lblActivitycontent;

	[SerializeField]
	private GameObject		  gotoechargeBtn;

	[SerializeField]
	private UILabel[]	      lblRMBs;

	[SerializeField]
	private UILabel[]	      lblmultiples;
	
	List<GoldShopData>		convertdatas;
	
	public void Init(int _state)
	{
		UIEventListener.Get(gotoechargeBtn).onClick = OnGotoecharge;

		// Loaded before SetUI, which indexes it; it must hold at least six entries, as must
		// lblRMBs and lblmultiples.
		convertdatas = SingletonTable<GoldShopDataManager>.Instance.GetDiamondData();

		ActivityData  activitydata = SingletonTable<ActivityDataManager>.Instance.GetItem(5);

		SetState(_state);

		SetUI(activitydata);
	}

	public void SetState(int _state)
	{
		state  =  _state;
	}

	void OnGotoecharge(GameObject go)
	{
		UISingleton<GoldShopCtrl>.Instance.SetData(1);
		UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIGoldShopView);
	}

	void SetUI(ActivityData  data)
	{
		lblActivitydate.text = string.Format ("{0}----{1}" , data.begin, data.end);
		lblActivitycontent.text = string.Format ("{0}" ,  data.dscr);
		UISingleton<ActivityCtrl>.Instance.SetActiveTitle(data.name);

		// Slot i shows entry i's needNum in the price label and its giveNum in the reward label.
		for(int i = 0 ; i < 6  ; i ++)
		{
			GoldShopData data1 = convertdatas[i];
			lblRMBs[i].text = string.Format("{0}元" , data1.needNum);
			lblmultiples[i].text = string.Format("{0}钻石"  ,  data1.giveNum);
		}
	}


}
