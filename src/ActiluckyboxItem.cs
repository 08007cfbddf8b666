/*
 * Drives a panel with two chests, one tracked by the component fields and the other by the fashion
 * and fitting fields. Init takes the server chest info, turns each chest's remaining seconds into
 * an absolute end time, and prices the instant open. It then sets buttons, icons and labels in an
 * order where later steps read which objects earlier steps made active. OnUpdate refreshes both
 * countdowns about once a second and sends an open request two seconds after a free or gem click.
 * After one side sends, the other side's clicks are ignored until Init runs again.
 */
using System;
using UnityEngine;
using ZalviTix;

public class ActiluckyboxItem : MonoBehaviour
{
	[SerializeField]
	private GameObject			componetfreeBtn;

	[SerializeField]
	private GameObject			componentgemBtn;

	[SerializeField]
	private GameObject			componetActiveBtn;

	[SerializeField]
	private UILabel				lblcomponentcdtime;

	[SerializeField]
	private UILabel				lblcomponetgem;

	[SerializeField]
	private GameObject			componetCDTimeobj;

	[SerializeField]
	private GameObject			componetshadeboxicon;

	[SerializeField]
	private GameObject			componetboxicon;

	[SerializeField]
	private GameObject			componeteffectopen;

	[SerializeField]
	private GameObject			componeteffectopening;

	[SerializeField]
	private UILabel				lblcomponetdeblockingtype;

	[SerializeField]
	private UILabel	            lblcomponetdeblockingtime;

	[SerializeField]
	private UILabel             lblcomponetname;

	[SerializeField]
	private GameObject			componentdiscount;

	/// <summary>
	/// Cost row for the component chest, looked up by chest id in Init; it supplies the discount
	/// percentage and the time field that is divided by 3600 for the duration label.
	/// </summary>
	private ChestCost			componetChestCost;

	/// <summary>
	/// Time.time deadline at which the pending component open request is sent;
	/// OnClickComponentReward sets it two seconds ahead.
	/// </summary>
	private float				_componettime;

	/// <summary>
	/// True while a component open request waits on that deadline; OnUpdate clears it after firing,
	/// so the request goes out once.
	/// </summary>
	private bool				bcomponettime;

	/// <summary>
	/// Operation code sent when the delay ends: 2 from the free button, 3 from the gem button.
	/// </summary>
	private int				    componetoperation;

	/// <summary>
	/// Set by any component click; fashion click handlers return early while it is set, and only
	/// Init clears it.
	/// </summary>
	private bool                bcomponetsendmsg;



	[SerializeField]
	private GameObject			fashionfreeBtn;
	
	[SerializeField]
	private GameObject			fashiongemBtn;
	
	[SerializeField]
	private GameObject			fashionActiveBtn;
	
	[SerializeField]
	private UILabel				lblfashiongemcdtime;
	
	[SerializeField]
	private UILabel				lblfashiongem;
	
	[SerializeField]
	private GameObject			fashionshadeboxicon;
	
	[SerializeField]
	private GameObject			fashionboxicon;
	
	[SerializeField]
	private GameObject			fashioneffectopen;
	
	[SerializeField]
	private GameObject			fashioneffectopening;
	
	[SerializeField]
	private UILabel				lblfashiondeblockingtype;
	
	[SerializeField]
	private UILabel	            lblfashiondeblockingtime;
	
	[SerializeField]
	private UILabel             lblfashionname;
	
	[SerializeField]
	private GameObject			fashiondiscount;
	
	/// <summary>
	/// Fashion-side counterparts of the component fields above, driving the second chest the same
	/// way.
	/// </summary>
	private ChestCost			fashionChestCost;
	
	private float				_fashiontime;
	
	private bool				bfashiontime;
	
	private int				    fashionoperation;
	
	private bool                bfashionsendmsg;

	[SerializeField]
	private GameObject			fashionCDTimeobj;

	/// <summary>
	/// Server record for the fashion-side chest; its isactive flag (0 or 1) and leftsec select the
	/// initial layout.
	/// </summary>
	private stChestInfo			fittingChest;

	private stChestInfo			componentChest;

	/// <summary>
	/// Remaining seconds as received from the server; set to 0 once the end time passes, which
	/// stops further countdown refreshes.
	/// </summary>
	private int				fittingCDTime;
	
	private int				componentCDTime;

	/// <summary>
	/// Accumulates frame time so OnUpdate refreshes countdowns only after more than one second has
	/// built up.
	/// </summary>
	private float				_time;

	/// <summary>
	/// Absolute local end of the fashion countdown, computed as Now plus leftsec in Init, so the
	/// label is recomputed from the clock rather than by counting frames.
	/// </summary>
	private DateTime			fittingTime;

	private DateTime			componentTime;

	/// <summary>
	/// Parameter row 9; both cost methods parse its value string as an integer price per 600-second
	/// step.
	/// </summary>
	private ParamsData			m_paramsdata;

	/// <summary>
	/// Current instant-open price, compared against the player's diamond count before a gem click
	/// is accepted.
	/// </summary>
	private int				componentgem;

	private int				fashiongem;

	private openboxtype		m_openboxtype;

	/// <summary>
	/// Registers the six click handlers; plain assignment replaces any earlier handler, so calling
	/// this again from each Init does not stack callbacks.
	/// </summary>
	public void OnStart()
	{
		m_openboxtype = openboxtype.none;
		UIEventListener.Get (this.componetfreeBtn).onClick = OnComponetfree;
		UIEventListener.Get (this.componentgemBtn).onClick = OnComponentgem;
		UIEventListener.Get (this.componetActiveBtn).onClick = OnComponetActive;
		UIEventListener.Get (this.fashionfreeBtn).onClick = OnFashionfree;
		UIEventListener.Get (this.fashiongemBtn).onClick = OnFashiongem;
		UIEventListener.Get (this.fashionActiveBtn).onClick = OnFashionActive;
	}

	/// <summary>
	/// Both chests send every operation through here: 1 from the activate buttons at once, and 2 or
	/// 3 after the open effect delay.
	/// </summary>
	private void Send_chest_operation(int chestid,int operation)
	{
		NetRequest.Send_chest_operation (chestid, operation);
	}

	void OnEnable()
	{
		UISingleton<ActivityCtrl>.Instance.SetActiveTitle ("幸运宝箱");
	}
	
	/// <summary>
	/// The owner must call this repeatedly, because the class has no Update of its own; it paces
	/// countdown refreshes and fires pending open requests once their deadline passes.
	/// </summary>
	public void OnUpdate()
	{
		// The refresh runs when the accumulator exceeds 1 and then resets it, so at 60 frames per
		// second it runs a little over once a second.
		if (this._time > 1) {
			this.SetFittingCDTime();
			this.SetComponentCDTime();
			this._time = 0f;
		}
		this._time += Time.deltaTime;
		// Clearing the flag after the call keeps the delayed request from being sent again on
		// later frames.
		if(this.bcomponettime && Time.time >  this._componettime)
		{
			this.OnClickComponentEnd();
			this.bcomponettime = false;
		}
		if (this.bfashiontime && Time.time > this._fashiontime) {
			this.OnClickFashionEnd();
			this.bfashiontime = false;		
		}
	}

	/// <summary>
	/// Rebuilds the whole panel from a server snapshot and is the only place that clears both send
	/// flags, so after one chest sends, the other chest accepts clicks only once Init runs again.
	/// </summary>
	public void Init(s2c_chest_info _s2c_chest_info)
	{
		OnStart ();
		this.bcomponetsendmsg = false;
		this.bfashionsendmsg = false;
		this.componetChestCost = SingletonTable<ChestCostManager>.Instance.GetItem (_s2c_chest_info.componentChest.chestid);
		this.fashionChestCost = SingletonTable<ChestCostManager>.Instance.GetItem (_s2c_chest_info.fittingChest.chestid);
		this.fittingChest = _s2c_chest_info.fittingChest;
		this.componentChest = _s2c_chest_info.componentChest;
		this.fittingCDTime = this.fittingChest.leftsec;
		this.componentCDTime = this.componentChest.leftsec;
		// With a leftsec of 90, the end time is set 90 seconds from now, and each refresh
		// subtracts the current clock from it.
		this.fittingTime = DateTime.Now.AddSeconds (this.fittingCDTime);
		this.componentTime = DateTime.Now.AddSeconds (this.componentCDTime);
		this.m_paramsdata = SingletonTable<ParamsDataManager>.Instance.GetItem (9);
		// Prices are first set from the full leftsec; each countdown refresh then recomputes them
		// from the seconds actually remaining.
		this.SetfittingCostGem (this.fittingCDTime);
		this.SetcomponentCostGem (this.componentCDTime);
		// Four layouts keyed by the two isactive flags. When neither chest is active, only the
		// activate buttons show. When both are active, each chest shows its countdown or free
		// button. The mixed cases lay out the active chest through its box method.
		if(this.fittingChest.isactive == 0 && this.componentChest.isactive == 0 )
		{
			this.componetfreeBtn.SetActive(false);
			this.componentgemBtn.SetActive(false);
			this.componetCDTimeobj.SetActive(false);
			this.componetActiveBtn.SetActive(true);
			this.fashionfreeBtn.SetActive(false);
			this.fashiongemBtn.SetActive(false);
			this.fashionCDTimeobj.SetActive(false);
			this.fashionActiveBtn.SetActive(true);

		}
		else if(this.fittingChest.isactive == 0 && this.componentChest.isactive == 1 ) 
		{
			this.OnComponentBox();
			this.SetComponentCDTime();
			this.fashionfreeBtn.SetActive(false);
			this.fashiongemBtn.SetActive(componentCDTime > 0);
			this.fashionActiveBtn.SetActive(componentCDTime <= 0);
			this.fashionCDTimeobj.SetActive(false);
		}
		else if(this.fittingChest.isactive == 1 && this.componentChest.isactive == 0)
		{
			this.OnFashionBox();
			this.SetFittingCDTime();
			this.componentgemBtn.SetActive(fittingCDTime > 0);
			this.componetActiveBtn.SetActive(fittingCDTime <= 0);
			this.componetfreeBtn.SetActive(false);
			this.componetCDTimeobj.SetActive(false);
		}
		else if(this.fittingChest.isactive == 1 && this.componentChest.isactive == 1)
		{
			this.componetActiveBtn.SetActive(false);
			this.fashionActiveBtn.SetActive(false);
			this.OnComponentBox();
			this.SetComponentCDTime();
			this.OnFashionBox();
			this.SetFittingCDTime();
		}
		// These run after the buttons are set because they read activeInHierarchy of the buttons
		// and of the shade icons; activeInHierarchy is also false whenever a parent object is
		// inactive.
		this.SetComponentBoxState();
		this.SetFashionBoxState();
		this.SetComponentdeblocking();
		this.SetFashiondeblocking();
		UISingleton<ActivityCtrl>.Instance.SetLukyBoxBtnRedDot (UISingleton<MainMenuCtrl>.Instance.m_reddotcount);
		// When the activity view exists, the first visible component button among activate, gem
		// and free becomes the guide button. The guide open button is then chosen from whichever
		// of those the view currently holds.
		if (UISingleton<ActivityCtrl>.Instance.m_UIActivityView != null) {
			if(this.componetActiveBtn.activeInHierarchy)
			{
				UISingleton<ActivityCtrl>.Instance.SetSystemGuideBtn(this.componetActiveBtn);
			}
			else if(this.componentgemBtn.activeInHierarchy)
			{
				UISingleton<ActivityCtrl>.Instance.SetSystemGuideBtn(this.componentgemBtn);
			}
			else if(this.componetfreeBtn.activeInHierarchy)
			{
				UISingleton<ActivityCtrl>.Instance.SetSystemGuideBtn(this.componetfreeBtn);
			}
			if(UISingleton<ActivityCtrl>.Instance.m_UIActivityView.guidecomponetActiveBtn == this.componetActiveBtn)
			{
				UISingleton<ActivityCtrl>.Instance.SetSystemGuideopenBtn(this.componentgemBtn);
			}
			else if(UISingleton<ActivityCtrl>.Instance.m_UIActivityView.guidecomponetActiveBtn == this.componentgemBtn)
			{
				UISingleton<ActivityCtrl>.Instance.SetSystemGuideopenBtn(this.componetActiveBtn);
			}
			else if(UISingleton<ActivityCtrl>.Instance.m_UIActivityView.guidecomponetActiveBtn == this.componetfreeBtn)
			{
				UISingleton<ActivityCtrl>.Instance.SetSystemGuideopenBtn(this.componetActiveBtn);
			}

		}

	}

	/// <summary>
	/// The diamond check comes before the cross-side check, so a short balance opens the prompt
	/// window even while the fashion chest has a request pending.
	/// </summary>
	private void OnComponentgem(GameObject go)
	{
		if(CoreGame.Instance.ClientPlayerInstance.diamond < componentgem)
		{
			UISingleton<PromptboxCtrl>.Instance.SetData(0,0);
			UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
		    return;
		}
		if(this.bfashionsendmsg)
		{
			return;
		}
		this.bcomponetsendmsg = true;
		this.OnClickComponentReward (3);
	}

	/// <summary>
	/// Chooses the status text from whichever component button is visible, checked in the order
	/// activate, gem, then free; a visible gem button picks one of two texts by the chest's
	/// isactive flag.
	/// </summary>
	private void SetComponentdeblocking()
	{
        // Integer division truncates: a time of 7199 gives 7200 / 3600 = 2, while 3598 gives 0.
        int showTime = (componetChestCost.time + 1) / 3600;
		if (componetActiveBtn.activeInHierarchy) 
		{
			lblcomponetdeblockingtype.text = string.Format("{0}","点击解锁");
		}
		else if (componentgemBtn.activeInHierarchy) 
		{
			if(this.componentChest.isactive == 1)
			{
				lblcomponetdeblockingtype.text = string.Format("{0}","等待开启");
			}
			else
			{
				lblcomponetdeblockingtype.text = string.Format("{0}","尚未解锁");
			}
		}
		else
		{
			lblcomponetdeblockingtype.text = string.Format("{0}","点击领取");		
		}
		this.lblcomponetdeblockingtime.text = string.Format("{0}小时",showTime);
		// Grey (154/255 per channel, about 0.6) while the shaded icon is shown, full white
		// otherwise; alpha stays 1.
		if(componetshadeboxicon.activeInHierarchy)
		{
			lblcomponetdeblockingtype.color = new Color(154.0f / 255.0f, 154.0f / 255.0f, 154.0f / 255.0f, 255.0f / 255.0f);
			lblcomponetdeblockingtime.color = new Color(154.0f / 255.0f, 154.0f / 255.0f, 154.0f / 255.0f, 255.0f / 255.0f);
			lblcomponetname.color = new Color(154.0f / 255.0f, 154.0f / 255.0f, 154.0f / 255.0f, 255.0f / 255.0f);
		}
		else
		{
			lblcomponetdeblockingtype.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
			lblcomponetdeblockingtime.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
			lblcomponetname.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
		}
		// The discount badge needs both a cost row and a visible gem button, and it shows only
		// when discount differs from 100.
		if (componetChestCost != null && componentgemBtn.activeInHierarchy) {
			this.componentdiscount.SetActive(componetChestCost.discount != 100);
		} 
		else 
		{
			this.componentdiscount.SetActive(false);
		}
	}

	/// <summary>
	/// Unlike the gem button, the free button has no diamond check.
	/// </summary>
	private void OnComponetfree(GameObject go)
	{
		if(this.bfashionsendmsg)
		{
			return;
		}
		this.bcomponetsendmsg = true;
		this.OnClickComponentReward (2);
	}

	/// <summary>
	/// Activation is sent at once with operation 1 and no effect delay; this handler does not
	/// change the layout itself.
	/// </summary>
	private void OnComponetActive(GameObject go)
	{
		if(this.bfashionsendmsg)
		{
			return;
		}
		this.bcomponetsendmsg = true;
		Send_chest_operation (this.componentChest.chestid, 1);
	}

	/// <summary>
	/// Hides the buttons, countdown and both box icons and shows the open effect; the send waits
	/// for the two-second deadline that OnUpdate polls.
	/// </summary>
	private void OnClickComponentReward(int operation)
	{
		this.componentgemBtn.SetActive (false);
		this.componetfreeBtn.SetActive (false);
		this.componetCDTimeobj.SetActive (false);
		this.componetoperation = operation;
		this.componetshadeboxicon.SetActive (false);
		this.componetboxicon.SetActive (false);
		this.componeteffectopening.SetActive (false);
		this.componeteffectopen.SetActive (true);
		this.bcomponettime = true;
		this._componettime = Time.time + 2.0f;
	}

	/// <summary>
	/// Called once from OnUpdate after the delay; it sends the stored operation and hides the open
	/// effect.
	/// </summary>
	private void OnClickComponentEnd()
	{
		Send_chest_operation (this.componentChest.chestid, componetoperation);
		this.componeteffectopen.SetActive (false);
	}

	/// <summary>
	/// An inactive chest shows its box plus a shade overlay unless its activate button is visible;
	/// an active chest shows the box with the opening effect.
	/// </summary>
	private void SetComponentBoxState()
	{
		if (this.componentChest.isactive == 0) {
			this.componeteffectopening.SetActive (false);
			this.componetshadeboxicon.SetActive (this.componetActiveBtn.activeInHierarchy != true);
			this.componetboxicon.SetActive (true);
		}
		else
		{
			this.componetshadeboxicon.SetActive(false);
			this.componetboxicon.SetActive(true);
			this.componeteffectopening.SetActive(true);
		}
	}

	/// <summary>
	/// With seconds left, the countdown and gem button show; at zero or below, the free button
	/// shows instead; the activate button is hidden in every case.
	/// </summary>
	private void OnComponentBox()
	{
		this.componetCDTimeobj.SetActive (this.componentCDTime > 0);
		this.componetfreeBtn.SetActive (this.componentCDTime <= 0);
		this.componentgemBtn.SetActive (this.componentCDTime > 0);
		this.componetActiveBtn.SetActive (false);
	}

	/// <summary>
	/// Skips inactive chests and countdowns already at 0, so once a countdown expires it does
	/// nothing more until Init supplies a new leftsec.
	/// </summary>
	private void SetComponentCDTime()
	{
		if(componentChest == null || componentChest.isactive == 0)
		{
			return;
		}
		if(this.componentCDTime == 0)
		{
			return;
		}
		lblcomponentcdtime.text = string.Format ("{0}", GlobalFunc.TimeDateDiff(componentTime,DateTime.Now));
		// The price only refreshes while the end time is still ahead; time1 is the remaining whole seconds,
		// from 100-ns ticks divided by 10,000,000.
		if (componentTime.Ticks - DateTime.Now.Ticks > 0) {
			int time1 = (int)(Mathf.Abs ((float)(DateTime.Now.Ticks - componentTime.Ticks)) / 10000000);
			SetcomponentCostGem(time1);
			// time1 comes from Mathf.Abs, so it is never below zero and this inner request is never
			// sent; the else below requests a refresh once the end time has passed.
			if (time1 < -1) {
				NetRequest.Send_get_chest ();
				this.componentCDTime = 0;
			}
		} else {
			NetRequest.Send_get_chest ();
			// Zeroing the countdown makes later calls stop at the zero check above, so the refresh
			// request goes out once per expiry.
			this.componentCDTime = 0;
		}
	}

	/// <summary>
	/// Leaves the price and its label untouched when either the parameter row or the cost row is
	/// missing.
	/// </summary>
	private void SetcomponentCostGem(int componentseconds)
	{
		if (this.m_paramsdata != null) 
		{
			// int.Parse throws if the parameter value is not a plain integer.
			int a = int.Parse(m_paramsdata.value);
			if (this.componetChestCost != null) 
			{
				if(this.componetChestCost.discount != 100)
				{
					// Price is one step per full 600 seconds plus one. With 1500 seconds left and
					// a parsed value of 2, 1500 / 600 = 2, plus 1 is 3, times 2 is 6. A discount
					// of 80 gives 480 / 100 = 4.8, cast down to 4.
					this.componentgem = (int)(((componentseconds / 600) + 1) * a * componetChestCost.discount / 100.0f);	
					lblcomponetgem.text = string.Format ("{0}打折后",componentgem);
				}
				else
				{
					// Without a discount the price stays an exact integer product, 6 in the same
					// example.
					this.componentgem = ((componentseconds / 600) + 1) * a;
					lblcomponetgem.text = string.Format ("{0}立刻开启",componentgem);
				}
				
			}
		}
	}



	/// <summary>
	/// Fashion-side mirror of SetComponentdeblocking, using the fashion buttons, fittingChest and
	/// fashionChestCost.
	/// </summary>
	private void SetFashiondeblocking()
	{
		int showTime = (fashionChestCost.time + 1) / 3600;
		if (fashionActiveBtn.activeInHierarchy) 
		{
			lblfashiondeblockingtype.text = string.Format("{0}","点击解锁");
		}
		else if (fashiongemBtn.activeInHierarchy) 
		{
			if(this.fittingChest.isactive == 1)
			{
				lblfashiondeblockingtype.text = string.Format("{0}","等待开启");
			}
			else
			{
				lblfashiondeblockingtype.text = string.Format("{0}","尚未解锁");
			}
		}
		else
		{
			lblfashiondeblockingtype.text = string.Format("{0}","点击领取");		
		}
		this.lblfashiondeblockingtime.text = string.Format("{0}小时",showTime);
		if(fashionshadeboxicon.activeInHierarchy)
		{
			lblfashiondeblockingtype.color = new Color(154.0f / 255.0f, 154.0f / 255.0f, 154.0f / 255.0f, 255.0f / 255.0f);
			lblfashiondeblockingtime.color = new Color(154.0f / 255.0f, 154.0f / 255.0f, 154.0f / 255.0f, 255.0f / 255.0f);
			lblfashionname.color = new Color(154.0f / 255.0f, 154.0f / 255.0f, 154.0f / 255.0f, 255.0f / 255.0f);
		}
		else
		{
			lblfashiondeblockingtype.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
			lblfashiondeblockingtime.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
			lblfashionname.color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
		}
		if (fashionChestCost != null && fashiongemBtn.activeInHierarchy) {
			this.fashiondiscount.SetActive(fashionChestCost.discount != 100);
		} 
		else 
		{
			this.fashiondiscount.SetActive(false);
		}
	}

	private void OnFashionActive(GameObject go)
	{
		// Fashion clicks are ignored while a component request is pending.
		if(bcomponetsendmsg)
		{
			return;
		}
		this.bfashionsendmsg = true;
		Send_chest_operation (this.fittingChest.chestid, 1);
	}

	private void OnFashiongem(GameObject go)
	{
		// Same ordering as the component gem click: the diamond prompt takes priority over the
		// pending-request check.
		if(CoreGame.Instance.ClientPlayerInstance.diamond < fashiongem)
		{
			UISingleton<PromptboxCtrl>.Instance.SetData(0,0);
			UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
		    return;
		}
		if(bcomponetsendmsg)
		{
			return;
		}
		this.bfashionsendmsg = true;
		this.OnClickFashionReward (3);
	}

	private void OnFashionfree(GameObject go)
	{
		if(bcomponetsendmsg)
		{
			return;
		}
		this.bfashionsendmsg = true;
		this.OnClickFashionReward (2);
	}

	/// <summary>
	/// Fashion-side mirror of OnClickComponentReward; OnUpdate later calls OnClickFashionEnd once
	/// the two seconds pass.
	/// </summary>
	private void OnClickFashionReward(int operation)
	{
		this.fashionfreeBtn.SetActive (false);
		this.fashiongemBtn.SetActive (false);
		this.fashionCDTimeobj.SetActive (false);
		this.fashionoperation = operation;
		this.fashionshadeboxicon.SetActive (false);
		this.fashionboxicon.SetActive (false);
		this.fashioneffectopening.SetActive (false);
		this.fashioneffectopen.SetActive (true);
		this.bfashiontime = true;
		this._fashiontime = Time.time + 2.0f;
	}
	
	private void OnClickFashionEnd()
	{
		Send_chest_operation (this.fittingChest.chestid, fashionoperation);
		this.fashioneffectopen.SetActive (false);
	}

	/// <summary>
	/// Same rule as SetComponentBoxState, applied to the fashion chest.
	/// </summary>
	private void SetFashionBoxState()
	{
		if (this.fittingChest.isactive == 0) {
			this.fashioneffectopening.SetActive (false);
			this.fashionboxicon.SetActive (true);
			this.fashionshadeboxicon.SetActive (this.fashionActiveBtn.activeInHierarchy != true);
		}
		else 
		{
			this.fashionshadeboxicon.SetActive(false);
			this.fashionboxicon.SetActive(true);
			this.fashioneffectopening.SetActive(true);
		}

	}

	/// <summary>
	/// Same button rule as OnComponentBox, driven by fittingCDTime.
	/// </summary>
	private void OnFashionBox()
	{
		this.fashionCDTimeobj.SetActive (this.fittingCDTime > 0);
		this.fashionfreeBtn.SetActive (this.fittingCDTime <= 0);
		this.fashiongemBtn.SetActive (this.fittingCDTime > 0);
		this.fashionActiveBtn.SetActive (false);

	}

	/// <summary>
	/// Fashion-side countdown; the end-time test and remaining-seconds math match
	/// SetComponentCDTime.
	/// </summary>
	private void SetFittingCDTime()
	{
		if(fittingChest == null || fittingChest.isactive == 0)
		{
			return;
		}
		if(this.fittingCDTime == 0)
		{
			return;
		}
		lblfashiongemcdtime.text = string.Format ("{0}", GlobalFunc.TimeDateDiff(fittingTime,DateTime.Now));
		if (fittingTime.Ticks - DateTime.Now.Ticks > 0) {
			int time1 = (int)(Mathf.Abs ((float)(DateTime.Now.Ticks - fittingTime.Ticks)) / 10000000);
			SetfittingCostGem(time1);
			if (time1 < -1) {
				NetRequest.Send_get_chest ();
				this.fittingCDTime = 0;
			}
		} else {
			NetRequest.Send_get_chest ();
			// As on the component side, zeroing stops repeated refresh requests.
			this.fittingCDTime = 0;
		}
	}

	/// <summary>
	/// Same price formula as SetcomponentCostGem, applied to fashionChestCost and fashiongem.
	/// </summary>
	private void SetfittingCostGem(int fittingseconds)
	{
		if (this.m_paramsdata != null) 
		{
			int a = int.Parse(m_paramsdata.value);
			if (this.fashionChestCost != null) 
			{
				if(this.fashionChestCost.discount != 100)
				{
					this.fashiongem = (int)(((fittingseconds / 600) + 1) * a * fashionChestCost.discount / 100.0f);	
					lblfashiongem.text = string.Format ("{0}打折后",fashiongem);
				}
				else
				{
					this.fashiongem = ((fittingseconds / 600) + 1) * a;
					lblfashiongem.text = string.Format ("{0}立刻开启",fashiongem);
				}
				
			}
		}
	}

	private enum openboxtype
	{
		none = 0,
		component = 1,
		fashion = 2,
	}
}
