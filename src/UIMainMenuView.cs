/*
 * Main menu window of a Unity game built on NGUI widgets. It turns button clicks into named events
 * on the UIDispatcher singleton. It shows player data (level, experience bar, rank, cups, name,
 * portrait, sex icon, latest chat line) through setters that outside code calls. Its red dots and
 * left-column buttons follow bitmasks passed in by callers. It runs an online-reward countdown
 * coroutine. Shared state is small: _maxExp links SetLevel to the per-frame UpdateExpSlider, and
 * TargetTime links InitCountDown to the OnCountDown coroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A UIWindowViewBase subclass whose fields are wired in the Unity Inspector; public fields without
/// SerializeField are serialized too because they are public.
/// </summary>
public class UIMainMenuView : UIWindowViewBase
{
	[SerializeField]
	private UISprite _spSex;
	[SerializeField]
	private GameObject cmdokbtn;

	[SerializeField]
	public GameObject achievementbtn;

	[SerializeField]
	public GameObject rankinglistbtn;

	[SerializeField]
	public GameObject carparkbton;

	[SerializeField]
	public GameObject myCarbtn;

	[SerializeField]
	public GameObject activitybtn;

	[SerializeField]
	public GameObject partsshopbtn;

	[SerializeField]
	public GameObject chatbtn;
	
	[SerializeField]
	private GameObject onlingbtn;
	
	[SerializeField]
	private GameObject firstrechargebtn;

	[SerializeField]
	private GameObject firstunitarybtn;

	public GameObject daysigninbtn;

	public GameObject weekCardbtn;

	[SerializeField]
	private GameObject unitarygiftsbtn;
	
	[SerializeField]
	public GameObject timedmodebtn;
	
	[SerializeField]	
	public GameObject entertainmentbtn;
	
	[SerializeField]	
	public GameObject copybtn;

	[SerializeField]
	public GameObject friendbtn;
	
	[SerializeField]
	private GameObject mailbtn;
	
	[SerializeField]
	public GameObject setupbtn;
	
	[SerializeField]
	private GameObject headportrait;

	[SerializeField]
	private UISprite headportraitheadSprite;

	[SerializeField]
	private UILabel lblplayername;
	
	[SerializeField]
	private UISprite dangrading;
	
	[SerializeField]
	private UILabel Lb_dangrading;
	
	[SerializeField]
	private UISprite cup;
	
	[SerializeField]
	private UILabel lblcupnum;
		
	[SerializeField]
	private GameObject DragCarModel;

	[SerializeField]
	private UILabel _lblLevel;		
	
	[SerializeField]
	private UILabel _lblexp;
	
	[SerializeField]
	private UISlider _sliderExp;
	
	[SerializeField]
	private GameObject _objExpEffect;
	
	[SerializeField]
	private UILabel _lbl_cmd;
	
		
	[SerializeField]
	private GameObject _GroundMsgObj;
	[SerializeField]
	private UILabel _lblGroundMsg;
	[SerializeField]
	private GameObject _objShowMSg;
	[SerializeField]
	private GameObject _objWeekCard;

	
	public GameObject CarModelRoot;
	
	public GameObject exptipbtn;
	public GameObject timedmodetipbtn;
	public GameObject endlessmodetipbtn;
	public GameObject badgetipbtn;

	public GameObject shouchongbtn;
	public GameObject wantstrongbtn;
	public Animation _Animation;
	
	[SerializeField]
	private UIGrid leftbtngrid;

	[SerializeField]
	private GameObject _objZhongQiuBtn;

	/// <summary>
	/// Experience needed for the current level, read from UserLevelConfigManager in SetLevel;
	/// UpdateExpSlider divides by it, so SetLevel must run first.
	/// </summary>
	private int _maxExp;
		
	/// <summary>
	/// Set to Time.realtimeSinceStartup whenever ShowGroundMsg shows a message.
	/// </summary>
	private float _showGroundMsgTime;


	/// <summary>
	/// Finds the clicked object by comparing its name, case-insensitively, with each referenced
	/// button in the fixed order below, and the first match wins: if two buttons share a name, only
	/// the earlier branch ever dispatches. Unassigned (null) buttons are skipped, and an unmatched
	/// click does nothing.
	/// </summary>
	protected override void OnGetBtnClick(GameObject go)
	{
		if (cmdokbtn != null && go.name.Equals(cmdokbtn.name, StringComparison.CurrentCultureIgnoreCase)) {
			// Each branch sends a bare event string, with no arguments, that a listener registered
			// on UIDispatcher must handle.
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_cmd_ok");
		}
		else if(shouchongbtn != null && go.name.Equals(shouchongbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_shouchongbtn");
		}
		else if(daysigninbtn != null && go.name.Equals(daysigninbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{

			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_daysigninbtn");
		}
		else if(_objZhongQiuBtn != null && go.name.Equals(_objZhongQiuBtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_zhongqiubtn");
		}
		else if(setupbtn != null && go.name.Equals(setupbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_setupbtn");
		}
		else if(friendbtn != null && go.name.Equals(friendbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_friendbtn");
		}
		else if(achievementbtn != null && go.name.Equals(achievementbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_achievementbtn");
		}
		else if(rankinglistbtn != null && go.name.Equals(rankinglistbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_rankinglistbtn");
		}
		else if(carparkbton != null && go.name.Equals(carparkbton.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_carparkbton");
		}
		else if(timedmodebtn != null && go.name.Equals(timedmodebtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_timedmodebtn");
		}
		else if(headportrait != null && go.name.Equals(headportrait.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_headportrait");
		}
		else if(entertainmentbtn != null && go.name.Equals(entertainmentbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_entertainmentbtn");
		}
		else if(copybtn != null && go.name.Equals(copybtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_copybtn");
		}
		else if(DragCarModel != null && go.name.Equals(DragCarModel.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_DragCarModel");
		}
		else if(partsshopbtn != null && go.name.Equals(partsshopbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_partsshopbtn");
		}
		else if(myCarbtn != null && go.name.Equals(myCarbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_myCarbtn");
		}
		else if(mailbtn != null && go.name.Equals(mailbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_mailbtn");
		}
		else if(exptipbtn != null && go.name.Equals(exptipbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_exptipbtn");
		}
		else if(timedmodetipbtn != null && go.name.Equals(timedmodetipbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_timedmodetipbtn");
		}
		else if(endlessmodetipbtn != null && go.name.Equals(endlessmodetipbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_endlessmodetipbtn");
		}
		else if(badgetipbtn != null && go.name.Equals(badgetipbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_badgetipbtn");

		}
		else if(onlingbtn != null && go.name.Equals(onlingbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_onlingbtn");
		}
		else if(activitybtn != null && go.name.Equals(activitybtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_activitybtn");
		}
		else if(firstrechargebtn != null && go.name.Equals(firstrechargebtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_firstrechargebtn");
		}
		else if(firstunitarybtn != null && go.name.Equals(firstunitarybtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_firstunitarybtn");
		}
		else if(weekCardbtn != null && go.name.Equals(weekCardbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_weekCardbtn");
		}
		else if(wantstrongbtn != null && go.name.Equals(wantstrongbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_wantstrongbtn");
		}
		else if(unitarygiftsbtn != null && go.name.Equals(unitarygiftsbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_unitarygiftsbtn");
		}
		else if(chatbtn != null && go.name.Equals(chatbtn.name, StringComparison.CurrentCultureIgnoreCase))
		{
			DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMainMenuView_chatbtn");
		}


	}

	/// <summary>
	/// Sets the initial menu state once: hides the chat tip, then shows the newest chat message if
	/// ChatCtrl has one.
	/// </summary>
	protected override void OnStart()
	{
		base.OnStart();
		chattip.SetActive (false);
		ZalviTix.s2c_chat chat = UISingleton<ChatCtrl>.Instance.getChat ();
		if (chat != null) {
			SetMainChatInfo(chat.user.name, chat.text);
		}

		// Hooks onPress on the online-reward button.
		OnStartCountDown ();

		// Registers this view with the guidance manager so guided steps can target its buttons.
		UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIMainMenuView, this);

		// Drags on the car model area are forwarded to the main car model manager, which handles
		// them.
		UIEventListener.Get(DragCarModel).onDrag = OnDragCarModel;

		_objExpEffect.SetActive (false);

		// Sex value 1 picks the first sprite; any other value, zero included, picks the second.
		if (CoreGame.Instance.ClientPlayerInstance.Sex == 1) {
			_spSex.spriteName = "xingbei_nanxiao";
		} else {
			_spSex.spriteName = "xingbei_nvxiao";
		}
	}

	private void OnDragCarModel(GameObject go, Vector2 delta)
	{
		UISingleton<MainMenuCtrl>.Instance.m_UIMainCarModelMgr.OnDragCarModel(go, delta);
	}
	
	/// <summary>
	/// Each frame, ticks MainMenuCtrl and advances the experience bar animation.
	/// </summary>
	protected override void OnUpdate()
	{
		base.OnUpdate();

		UISingleton<MainMenuCtrl>.Instance.Update();
		UpdateExpSlider();
		
		UpdateGroundMsg();


	}

	/// <summary>
	/// Maps bits of reddotcount to red dots: 1024 online, 2048 activity, 1 or 2 achievement, 4
	/// ranking, 8 friend, 16 mail, 32 car park, 256 daily sign-in. A clear bit removes the dot. For
	/// example, 1040 (1024+16) sets dots on the online and mail buttons and removes the others
	/// handled by the bit checks.
	/// </summary>
	public void ShowReddot(int reddotcount)
	{
		if((reddotcount & 1024) != 0)
		{
			UIRedDotPromptMgr.AddRedDot(onlingbtn);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot(onlingbtn);
		}
		if((reddotcount & 2048) != 0)
		{
			UIRedDotPromptMgr.AddRedDot(activitybtn);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot(activitybtn);
		}
		
		if((reddotcount & 1) != 0 || (reddotcount & 2) != 0)
		{
			UIRedDotPromptMgr.AddRedDot(achievementbtn);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot(achievementbtn);
		}
		if((reddotcount & 4) != 0)
		{
			UIRedDotPromptMgr.AddRedDot(rankinglistbtn);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot(rankinglistbtn);
		}
		if((reddotcount & 8) != 0)
		{
			UIRedDotPromptMgr.AddRedDot(friendbtn);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot(friendbtn);
		}
		if((reddotcount & 16) != 0)
		{
			UIRedDotPromptMgr.AddRedDot(mailbtn);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot(mailbtn);
		}
		if((reddotcount & 32) != 0)
		{
			UIRedDotPromptMgr.AddRedDot(carparkbton);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot(carparkbton);
		}
		if((reddotcount & 256) != 0)
		{
			UIRedDotPromptMgr.AddRedDot(daysigninbtn);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot(daysigninbtn);
		}
		//8192为中秋活动
		if((reddotcount & 8192) != 0)
		{
			UIRedDotPromptMgr.AddRedDot(_objZhongQiuBtn);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot(_objZhongQiuBtn);
		}

		// The activity button's final state is decided here, overwriting the 2048 bit result
		// above, from ActivityCtrl's own check of the same mask.
		if(UISingleton<ActivityCtrl>.Instance.SetActivityUIViewRedDot(reddotcount))
		{
			UIRedDotPromptMgr.AddRedDot(activitybtn);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot(activitybtn);
		}


		// Runs last, so the car park dot ends up following CarsShopCtrl rather than bit 32.
		OnRefreshReddot ();
	}

	

	/// <summary>
	/// Sets dots from controller state instead of a mask: week card, car park, my car and unitary
	/// gifts each follow their controller's boolean.
	/// </summary>
	public void OnRefreshReddot()
	{
		if (UISingleton<WeekCardCtrl>.Instance.GetRedRot ()) {
			UIRedDotPromptMgr.AddRedDot (weekCardbtn);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot (weekCardbtn);
		}

		if (UISingleton<CarsShopCtrl>.Instance.OnComponentRedRot()) {
			UIRedDotPromptMgr.AddRedDot (carparkbton);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot (carparkbton);
		}

		if (UISingleton<MyPersonalCarCtrl>.Instance.GetMyCarRedRot()) {
			UIRedDotPromptMgr.AddRedDot (myCarbtn);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot (myCarbtn);
		}

		if (UISingleton<ActivityCtrl>.Instance.SetUnitarygiftsRedDot ()) {
			UIRedDotPromptMgr.AddRedDot (unitarygiftsbtn);
		}
		else
		{
			UIRedDotPromptMgr.RemoveRedDot (unitarygiftsbtn);
		}
	}

	public void SetLb_dangrading(string str)
	{
		Lb_dangrading.text = str;
	}
	
	public void Setdangrading(string str)
	{
		dangrading.spriteName = str;
	}

	public void Setlblcupnum(string str)
	{
		lblcupnum.text = str;
	}

	public void SetheadportraitheadSprite(string name)
	{
		headportraitheadSprite.spriteName = name;;
	}
	
	public void Setheadportrait(Texture _texture)
	{
	}
	
	public void Setlblplayername(string str)
	{
		lblplayername.text = str;
	}

	protected override void BeforeOnDestroy ()
	{
		base.BeforeOnDestroy ();
		UISingleton<MainMenuCtrl>.Instance.BeforeOnDestroy ();
	}

	
	/// <summary>
	/// Shows the level and the "exp / max" text, and sets the bar to the previous experience
	/// (_BeForeExp) so UpdateExpSlider can animate up to the current value. It stops early if the
	/// level label, the exp label or the slider is missing. For example, level 10 with max 1000 and
	/// exp 350 shows "350 / 1000".
	/// </summary>
	public void SetLevel()
	{
		if (null == _lblLevel) {
			return ;
		}
		_lblLevel.text = CoreGame.Instance.ClientPlayerInstance.level.ToString ();
		if (null == _lblexp || null == _sliderExp) {
			return ;
		}
		UserLevelData tUserData = SingletonTable<UserLevelConfigManager>.Instance.GetItem (CoreGame.Instance.ClientPlayerInstance.level);
		if (tUserData != null) {
			_maxExp = tUserData.exp;
			// At level 50 and above, experience at or past the level's max is shown as "∞" instead
			// of a fraction.
			if (CoreGame.Instance.ClientPlayerInstance.level >= 50)
			{
				if(CoreGame.Instance.ClientPlayerInstance.exp < _maxExp)
				{
					_lblexp.text = CoreGame.Instance.ClientPlayerInstance.exp.ToString () + " / " + _maxExp;
				}
				else
				{
					_lblexp.text = "∞" ;
				}
			}
			else
			{
				_lblexp.text = CoreGame.Instance.ClientPlayerInstance.exp.ToString () + " / " + _maxExp;
			}
			
			_sliderExp.value = (float)GlobalDataMgr.Instance._BeForeExp / (float)_maxExp;
			
		}
	}

	/// <summary>
	/// Moves the bar toward exp/_maxExp at a rate of ten times the remaining gap per second. It
	/// then clamps and records the target so later frames stop. Example: _BeForeExp 200, exp 300,
	/// max 1000 gives a step of 1.0 per second, so the bar goes from 0.2 to 0.3 in about 0.1 s,
	/// then _BeForeExp becomes 300 and the effect hides.
	/// </summary>
	public void UpdateExpSlider()
	{
		if (CoreGame.Instance.ClientPlayerInstance.exp != GlobalDataMgr.Instance._BeForeExp) {
			_sliderExp.value += Time.deltaTime * 10 * ((float)CoreGame.Instance.ClientPlayerInstance.exp - (float)GlobalDataMgr.Instance._BeForeExp) / _maxExp;
			_objExpEffect.SetActive(true);
			float tNeedValue = (float)CoreGame.Instance.ClientPlayerInstance.exp / (float)_maxExp;
			if (_sliderExp.value >= tNeedValue) {
				_sliderExp.value = tNeedValue;
				GlobalDataMgr.Instance._BeForeExp = CoreGame.Instance.ClientPlayerInstance.exp;
				_objExpEffect.SetActive(false);
			}
		}
	}

	public void ResetSlider()
	{
		_sliderExp.value = 0;
	}
	
	public string get_Cmd ()
	{
		return _lbl_cmd.text;
	}

	/// <summary>
	/// Marks guidance finished when there is no data for the next guide step. After finishing, it
	/// clears _bFirstLogin on first login if signinToday is 0.
	/// </summary>
	protected override void OnOpen ()
	{
		SystemGuidance systemGuidance = SingletonTable<SystemGuidanceManager>.Instance.GetData(CoreGame.Instance.ClientPlayerInstance.guidestep + 1, 1);
		if(systemGuidance != null)
		{
			CoreGame.Instance._bFinishGuid = false;
		}
		else
		{
			CoreGame.Instance._bFinishGuid = true;
		}
		if (CoreGame.Instance._bFinishGuid) {
			if(CoreGame.Instance._bFirstLogin)
			{
				if(UISingleton<MainMenuCtrl>.Instance._info.signinToday == 0)
				{
					CoreGame.Instance._bFirstLogin = false;
				}
			}
		}
	}



	public void OnDeblocking(int level)
	{
		if (CommonDefines.bGuidance) {
		}// end if
	}

	private void OnClickLockBtn()
	{
	}

	/// <summary>
	/// Needs all three message objects, else it does nothing. The position tween is reset to its
	/// start before playing, so a new message replays the slide even if the previous one is still
	/// running.
	/// </summary>
	public void ShowGroundMsg(string str)
	{
		if (null == _GroundMsgObj || null == _lblGroundMsg || _objShowMSg == null) {
			return ;
		}
		_showGroundMsgTime = Time.realtimeSinceStartup;
		_objShowMSg.SetActive(true);
		_lblGroundMsg.text = str;
		TweenPosition tPosition = _GroundMsgObj.GetComponent<TweenPosition>();
		if (null == tPosition) {
			return ;
		}
		tPosition.ResetToBeginning();
		tPosition.PlayForward ();
		
	}
	


	public void ShowGroundObj(bool bShow)
	{
		if (null == _GroundMsgObj) {
			return ;
		}
		_GroundMsgObj.SetActive(bShow);
	}

	public void HideShowMsgObj()
	{
		if (null == _objShowMSg) {
			return ;
		}
		
		// Skips the SetActive call when the object is already inactive in the hierarchy.
		if (!_objShowMSg.activeInHierarchy) {
			return ;
		}
		_objShowMSg.SetActive(false);
	}

	/// <summary>
	/// Here a set bit hides a button, the opposite of ShowReddot: 128 mid-autumn, 2 sign-in, 4
	/// online, 64 first recharge. For example, act 6 hides sign-in and online and shows the other
	/// two.
	/// </summary>
	public void OnFreshLeftbtnGrid(int  act)
	{
		if ((act & 128) == 0) {
			_objZhongQiuBtn.SetActive(true);
		}
		else
		{
			_objZhongQiuBtn.SetActive(false);
		}
		
		if ((act & 2) == 0) {
			daysigninbtn.SetActive(true);
		}
		else
		{
			daysigninbtn.SetActive(false);
		}

		if ((act & 4) == 0) {
			onlingbtn.SetActive(true);
		}
		else
		{
			onlingbtn.SetActive(false);
		}

		if ((act & 64) == 0) {
			firstrechargebtn.SetActive(true);
		}
		else
		{
			firstrechargebtn.SetActive(false);
		}

		if (UISingleton<ActivityCtrl>.Instance.SetCloseUnitarygifts ()) {
			unitarygiftsbtn.SetActive(false);
		}
		else{
			unitarygiftsbtn.SetActive(true);
		}

		// Repositioning the grid closes the gaps left by hidden buttons.
		if (leftbtngrid != null) {
			leftbtngrid.Reposition ();
		}
	}

	public void UpdateGroundMsg()
	{
	}

	public void SetWeekCardVisble(bool b)
	{
		_objWeekCard.SetActive (b);
	}

	#region btn

	[SerializeField]
	private GameObject objFinish;
	
	[SerializeField]
	private UILabel lb_countdown;

	[SerializeField]
	private UILabel lb_clickreceive;

	private DateTime TargetTime;

	[SerializeField]
	private GameObject rewardobj;

	/// <summary>
	/// Slot i shows online reward entry i from OnLineDataManager, so the list order must match the
	/// table order.
	/// </summary>
	[SerializeField]
	private List<GameObject> rewardItems;

	private void OnStartCountDown()
	{
		UIEventListener.Get(onlingbtn).onPress = ClickHover;
	}

	private void ClickHover(GameObject go, bool state)
	{
	}

	/// <summary>
	/// Marks entries whose seconds are below nextsec as received; the rest show their online time.
	/// The loop stops at the first null slot.
	/// </summary>
	public void InitRewardItem(int nextsec)
	{
		OnLineData[] taylorOnlingdata = SingletonTable<OnLineDataManager>.Instance.GetAllItem();
		for(int i = 0; i < taylorOnlingdata.Length; i++)
		{
			if(rewardItems[i] == null)
			{
				break;
			}

			if (taylorOnlingdata[i].seconds < nextsec)
			{
				rewardItems[i].transform.Find("lb_onlneTime").gameObject.SetActive(false);
				rewardItems[i].transform.Find("lb_received").gameObject.SetActive(true);
			}
			else
			{
				if(rewardItems[i] != null)
				{
					rewardItems[i].transform.Find("lb_onlneTime").gameObject.SetActive(true);
					rewardItems[i].transform.Find("lb_onlneTime").GetComponent<UILabel>().text = "在线" + GetTimeSecond(taylorOnlingdata[i].seconds);
					rewardItems[i].transform.Find("lb_received").gameObject.SetActive(false);
				}
			}

			// reward must be "type,id,count" with integer fields. For example, "5,12,3" looks up
			// fitting 12 and shows "x3". Types not listed below, or table lookups that return
			// null, leave the slot's icon and count untouched.
			string[] array = taylorOnlingdata[i].reward.Split(',');
			int type = int.Parse(array[0]);
			int ItemId = int.Parse(array[1]);
			int num = int.Parse(array[2]);

			if (type == 2)	//钻石
			{
				rewardItems[i].transform.FindChild("lb_num").GetComponent<UILabel>().text = "钻石x"+num;
				rewardItems[i].transform.FindChild("icon").GetComponent<UISprite>().spriteName = "4";
			}
			else if(type == 3 || type == 4)	//材料
			{
				MaterialData taylorMaterialdata = SingletonTable<MaterialDataManager>.Instance.GetItem(ItemId);
				if(taylorMaterialdata != null)
				{
					rewardItems[i].transform.FindChild("lb_num").GetComponent<UILabel>().text = "x"+num;
					rewardItems[i].transform.FindChild("icon").GetComponent<UISprite>().spriteName = taylorMaterialdata.icon;
				}
			}
			else if(type == 8)
			{
				rewardItems[i].transform.FindChild("lb_num").GetComponent<UILabel>().text = "x" + num;
				rewardItems[i].transform.FindChild("icon").GetComponent<UISprite>().spriteName = "6";
			}
			else if(type == 1)
			{
				rewardItems[i].transform.FindChild("lb_num").GetComponent<UILabel>().text = "x" + num;
				rewardItems[i].transform.FindChild("icon").GetComponent<UISprite>().spriteName = "5";
			}
			else if(type == 5)
			{
				FittingData taylorFittingdata = SingletonTable<FittingDataManager>.Instance.GetItem(ItemId);
				if(taylorFittingdata != null)
				{
					rewardItems[i].transform.FindChild("lb_num").GetComponent<UILabel>().text = "x"+num;
					rewardItems[i].transform.FindChild("icon").GetComponent<UISprite>().spriteName = taylorFittingdata.icon;
				}
			}
			else if(type == 6)
			{
				BumperCarAttribute taylorBumpercarattribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(ItemId);
				if(taylorBumpercarattribute != null)
				{
					rewardItems[i].transform.FindChild("lb_num").GetComponent<UILabel>().text = "x"+num;
					rewardItems[i].transform.FindChild("icon").GetComponent<UISprite>().spriteName = taylorBumpercarattribute.UIItemIcon;
				}
			}
		}
	}
	
	/// <summary>
	/// Whole minutes below an hour and whole hours below a day, truncated: 1800 gives "30分钟" and
	/// 5400 gives "1小时". Zero, negative values and a day or more give an empty string.
	/// </summary>
	private string GetTimeSecond(int second){
		string str = string.Empty;
		if (second > 0 && second < 3600) {
			str = string.Format((second / 60).ToString () + "分钟", new object[0]);
		} else if (second >= 3600 && second < 86400) {
			
			str = string.Format((second / 60 / 60).ToString () + "小时", new object[0]);
		} 

		return str;
	}

	/// <summary>
	/// Shows the finished marker and hides both the countdown and the claim label.
	/// </summary>
	public void InitFinish()
	{
		objFinish.SetActive(true);
		lb_countdown.gameObject.SetActive(false);
		lb_clickreceive.gameObject.SetActive(false);
	}

	/// <summary>
	/// A time of zero or less means the reward is claimable now: it shows the claim label, sets
	/// bAward and asks the server for red dots. Otherwise it stores the deadline in TargetTime,
	/// clears bAward and starts the countdown coroutine.
	/// </summary>
	public void InitCountDown(int _time)
	{
		if (_time <= 0) {
			
			if(objFinish != null)
			{
				objFinish.SetActive(false);
			}
			if(lb_countdown != null)
			{
				lb_countdown.gameObject.SetActive(false);
			}

			if(lb_clickreceive != null)
			{
				lb_clickreceive.gameObject.SetActive(true);
			}
			UISingleton<MainMenuCtrl>.Instance.bAward = true;

			ZalviTix.NetRequest.Send_reddot_Msg();
		}
		else{
			
			if(objFinish != null)
			{
				objFinish.SetActive(false);
			}
			if(lb_countdown != null)
			{
				lb_countdown.gameObject.SetActive(true);
			}

			if(lb_clickreceive != null)
			{
				lb_clickreceive.gameObject.SetActive(false);
			}

			TargetTime = DateTime.Now.AddSeconds (_time);
			

			UISingleton<MainMenuCtrl>.Instance.bAward = false;
			
			if (gameObject != null) {
				StartCoroutine(OnCountDown());
			}

		}
	}


	/// <summary>
	/// Updates the countdown label once per second until the deadline. It then ends with the same
	/// claim label, bAward and red-dot request as the immediate path in InitCountDown.
	/// </summary>
	private IEnumerator OnCountDown()
	{
		while (true) {
			string residueTime = GlobalFunc.TimeDateDiff (TargetTime, DateTime.Now);

			if(lb_countdown != null)
			{
				lb_countdown.text = residueTime;
			}
			// DateDiff returns absolute whole seconds, so it reaches 0 once less than a second
			// remains; this ends the loop just before DateTime.Now passes TargetTime.
			if(DateTime.Now >= TargetTime || DateDiff(TargetTime, DateTime.Now) <= 0)
			{
				if(lb_countdown != null)
				{
					lb_countdown.gameObject.SetActive(false);
				}
				if(lb_clickreceive != null)
				{
					lb_clickreceive.gameObject.SetActive(true);
				}

				UISingleton<MainMenuCtrl>.Instance.bAward = true;

				ZalviTix.NetRequest.Send_reddot_Msg();
				break;
			}

			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Absolute difference in whole seconds, with fractions dropped. For example, 1 day 0 h 1 min
	/// 30.7 s gives 86400 + 60 + 30 = 86490. It returns 0 if the subtraction throws.
	/// </summary>
	private int DateDiff(DateTime DateTime1, DateTime DateTime2)
	{
		int dateDiff = 0;
		try
		{
			TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
			TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
			TimeSpan ts = ts1.Subtract(ts2).Duration();

			dateDiff = ts.Days * 24 * 60 * 60 + ts.Hours * 60 * 60 + ts.Minutes * 60 + ts.Seconds;
		}
		catch
		{
		}
		return dateDiff;
	}

	protected override void BeforeClose()
	{
		base.BeforeClose();
		StopCoroutine(OnCountDown());
	}

	#endregion



	[SerializeField]
	private GameObject chattip;

	[SerializeField]
	private UILabel chatname;
	[SerializeField]
	private UILabel chatinfo;

	/// <summary>
	/// Shows the sender followed by a colon on one label and the message text on the other.
	/// </summary>
	public void SetMainChatInfo(string name, string info)
	{
		chatname.text = name + ":";
		chatinfo.text = info;
	}

	public void SetTip(bool boo)
	{
		// Calls SetActive only when the requested state differs from the current one.
		if (chattip.activeSelf != boo)
		{
			chattip.SetActive(boo);
		}
	}
}
