/*
 * Shows an egg-smash activity. Init fills the date and description labels from activity record 4
 * and displays how many smashes the player holds. Clicking the effect asks to visit the shop when
 * that count is zero or below. Otherwise it plays a 1.5-second effect, after which Update shows
 * the finished egg and sends the smash request.
 */
using UnityEngine;

public class ActipaintedeggshellItem : MonoBehaviour 
{
	[SerializeField]
	private UILabel				lblActivitydate;

	[SerializeField]
	private UILabel				lblActivitycontent;

	private Rechargeeggdata[]	rechargeeggdatas;

	[SerializeField]
	private GameObject			clickuieffect;

	[SerializeField]
	private Animator			m_Animatorchuizi;

	[SerializeField]
	private GameObject			effect_ui_egg;

	[SerializeField]
	private GameObject			effect_ui_egg_light;

	[SerializeField]
	private GameObject			completeegg;

	[SerializeField]
	private UILabel             lblchargeEggNum;

	private int					chargeEggNum;

	private float				_time;

	private bool				bendplayeffect;

	public void Init(int _chargeEggNum)
	{
		this.effect_ui_egg.SetActive (false);
		this.SetChargeEggNum (_chargeEggNum);
		ActivityData data = SingletonTable<ActivityDataManager>.Instance.GetItem (4);
		this.rechargeeggdatas = SingletonTable<RechargeeggdataManager>.Instance.GetAllItem ();
		SetUI (data);
	}

	void Start () 
	{
		UIEventListener.Get (this.clickuieffect).onClick = this.OnClickUIEggeffect;
	}
	
	void Update () 
	{
		if(this.bendplayeffect && Time.time > this._time)
		{
			this.effect_ui_egg.SetActive(false);
			this.completeegg.SetActive(true);
			this.bendplayeffect = false;
			ZalviTix.NetRequest.Send_player_smash_egg();
		}
	}

	private void  OnClickUIEggeffect(GameObject go)
	{
		if (chargeEggNum <= 0) {
			// When the player answers OK, OnClickCallBack opens the gold shop window.
			UISingleton<MessageCtrl>.Instance.Show(1023, OnClickCallBack, UIMessageType.OKBtn);
			return;
		}

		OnPlayAnimator();
	}

	public void OnClickCallBack(bool isOk)
	{
		if (isOk) {
			UISingleton<GoldShopCtrl>.Instance.SetData(1);
			UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIGoldShopView);
		}
	}

	private void OnPlayAnimator()
	{
		this.effect_ui_egg.SetActive(true);
		this.completeegg.SetActive(false);
		this.effect_ui_egg_light.SetActive(false);
		// Update polls this deadline and clears the flag when it fires, so each played effect
		// sends one smash request.
		this._time = Time.time + 1.5f;
		this.bendplayeffect = true;
	}

	private void SetUI(ActivityData data)
	{
		this.lblActivitydate.text = string.Format ("{0}----{1}",data.begin,data.end);
		this.lblActivitycontent.text = string.Format ("{0}",data.dscr);
		UISingleton<ActivityCtrl>.Instance.SetActiveTitle (data.name);
	}

	public void SetChargeEggNum (int _chargeEggNum) 
	{
		this.chargeEggNum = _chargeEggNum;
		lblchargeEggNum.text = string.Format ("{0}", chargeEggNum);
		// The light effect shows only while at least one smash is available.
		this.effect_ui_egg_light.SetActive (chargeEggNum > 0);
		// Turning the finished egg off and then on in one call sends it through its disable and
		// enable callbacks.
		this.completeegg.SetActive (false);
		this.completeegg.SetActive (true);
	}
}
