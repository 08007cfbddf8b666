/*
 * Controls the main-menu screen. It routes button events raised through the shared UI dispatcher
 * to window openings and network requests, and it fills the loaded view with player data. The
 * constructor registers one handler per event name and Dispose removes them. OpenView loads the
 * window, and GetUIWindowViewBase then caches the view, sends the startup requests, refreshes the
 * labels and arms a delayed tip that Update fires once. Data pushed in from outside (activity
 * info, red-dot count, activity mask) is kept in fields, so it can be applied or read after the
 * view exists.
 */
using UnityEngine;

/// <summary>
/// Most public setters check m_UIMainMenuView for null, because server data can arrive before the
/// window has been loaded.
/// </summary>
public class MainMenuCtrl : UISingleton<MainMenuCtrl>, ISystemCtrl
{
    public UIMainMenuView   m_UIMainMenuView;

    int roomid;

    public UIMainCarModelMgr m_UIMainCarModelMgr;

    /// <summary>
    /// Read only by OnShowTip, and only when no level-up window is pending.
    /// </summary>
    public bool IsDuanUpdate;

    /// <summary>
    /// Game time in seconds after which Update shows the delayed tip, while bTipTime is still set.
    /// </summary>
    private float _TipTime;
    private bool bTipTime;

    /// <summary>
    /// Gates the online-reward request in MainMenuOnlingbtn; InitCountDownTime clears it when the
    /// server says the countdown panel should not be shown.
    /// </summary>
    public bool bAward;

    /// <summary>
    /// Activity state stored by SetActivityData; OpenSigninToday does nothing while it is null.
    /// </summary>
    public ZalviTix.s2c_activity_info _info;
    public ZalviTix.s2c_zhongqiu_info _zhongqiu_info;
    /// <summary>
    /// Holds the last count passed to ShowReddot even if the view did not exist then.
    /// </summary>
    public int m_reddotcount { get; private set; }

    /// <summary>
    /// Activity bit mask kept from OnFreshLeftbtnGrid. OnInitLeftbtnGrid replays it to a newly
    /// loaded view, and OpenSigninToday tests its bit with value 2.
    /// </summary>
    private int m_activity;
    
    /// <summary>
    /// Handlers go on the singleton dispatcher at construction, so they live until Dispose. Each
    /// event name here must match the string the view raises, and must also be listed in Dispose.
    /// </summary>
    public MainMenuCtrl() {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_cmd_ok", send_gm_cmd);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_setupbtn", MainMenusSetup);    
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_achievementbtn", MainMenuAchievement);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_carparkbton", MainMenuCarpark);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_rankinglistbtn", MainMenuRankinglist);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_entertainmentbtn", MainMenuEntertainment);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_copybtn", MainMenuCopy);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_welfarebtn", MainMenuWelfare); 
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_timedmodebtn", MainMenuTimedmode);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_headportrait", MainMenuHeadportrait);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_friendbtn", MainMenuFriend); 
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_mailbtn", MainMenuMail);   
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_DragCarModel", OnClickCarModel);  
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_partsshopbtn", MainMenuOnpartsshopbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_myCarbtn", OnMyCar);

        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_exptipbtn", MainMenuExptipbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_timedmodetipbtn", MainMenuTimedmodetipbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_endlessmodetipbtn", MainMenuEndlessmodetipbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_badgetipbtn", MainMenuBadgetipbtn);

        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_shouchongbtn", MainMenuShouchongbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_daysigninbtn", MainMenuDaysigninbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_zhongqiubtn", MainMenuzhongqiubtn);

        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_onlingbtn", MainMenuOnlingbtn);

        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_activitybtn", MainMenuActivitybtn);

        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_firstrechargebtn", OnFirstrecharge);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_firstunitarybtn", OnFirstunitary);

        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_weekCardbtn", OnWeekCardBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_wantstrongbtn", OnWantstrongBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_unitarygiftsbtn", OnUnitarygiftsBtn);

        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIMainMenuView_chatbtn", OnChatBtn);
    }

    private void OnChatBtn(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIChatView);
    }
    /// <summary>
    /// Sets the activity type before opening the window, so the activity view opens on that tab;
    /// MainMenuActivitybtn and OnFirstunitary use the same two-step order.
    /// </summary>
    private void OnUnitarygiftsBtn(object[] p)
    {
        UISingleton<ActivityCtrl>.Instance.SetActivitytype(Activitytype.unitarygifts);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIActivityView);
    }

    private void OnWantstrongBtn(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIWantstrong);
    }

    private void OnWeekCardBtn(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIWeekCardView);
    }

    private void OnFirstunitary(object[] p)
    {
        UISingleton<ActivityCtrl>.Instance.SetActivitytype(Activitytype.unitaryrecharge);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIActivityView);
    }

    private void OnFirstrecharge(object[] p)
    {
        UISingleton<ActivityCtrl>.Instance.SetActivitytype(Activitytype.unitaryrecharge);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIActivityView);
    }

    private void MainMenuActivitybtn(object[] p)
    {
        UISingleton<ActivityCtrl>.Instance.SetActivitytype(Activitytype.luckybox);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIActivityView);
    }

    #region 在线时长活动

    /// <summary>
    /// A showui of 1 starts the countdown from totalsec and sets up the reward item from nextsec.
    /// Any other value shows the finished state and clears bAward, so later clicks send nothing.
    /// </summary>
    public void InitCountDownTime(ZalviTix.s2c_online_time msg)
    {
        if (msg.showui == 1)
        {
            m_UIMainMenuView.InitCountDown(msg.totalsec);
            m_UIMainMenuView.InitRewardItem(msg.nextsec);
        }
        else
        {
            m_UIMainMenuView.InitFinish();
            bAward = false;
        }
    }

    /// <summary>
    /// Clicking while bAward is false has no effect; no window is opened either way.
    /// </summary>
    private void MainMenuOnlingbtn(object[] p)
    {
        if (bAward)
        {
            ZalviTix.NetRequest.Send_Get_Online_Reward();
        }
    }

    #endregion

    #region 副本

    /// <summary>
    /// Picks the chapter for the current level. If that level needs a higher player level, it steps
    /// back one chapter and then asks the server for that chapter's info. For example, a level in
    /// chapter 3 needing level 12, with the player at level 10, requests chapter 2.
    /// </summary>
    private void MainMenuCopy(object[] p)
    {
        CopylevelInfo copycur = SingletonTable<CopylevelInfoMabager>.Instance.GetItem(CoreGame.Instance.ClientPlayerInstance.curlevelID);
        UISingleton<UICpyLevelCtrl>.Instance._CurSelectChapterID = copycur.chapter;
        int level = copycur.level;
        if (level > CoreGame.Instance.ClientPlayerInstance.level)
        {
            UISingleton<UICpyLevelCtrl>.Instance._CurSelectChapterID--;
        }

        ZalviTix.NetRequest.Send_ChapterInfo(UISingleton<UICpyLevelCtrl>.Instance._CurSelectChapterID);
    }

    #endregion

    #region 每日签到

    private void MainMenuDaysigninbtn(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UISign);
    }

    private void MainMenuzhongqiubtn(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIZhongQiu);
    }

    #endregion

    #region 首充优惠

    private void MainMenuShouchongbtn(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIFirstChargeView);
    }

    #endregion

    #region 徽章提示

    /// <summary>
    /// Opens a tip anchored on the view's button; the number is a tip id passed through to
    /// TipsCtrl, as in the other tip handlers below.
    /// </summary>
    private void MainMenuBadgetipbtn(object[] p)
    {
        UISingleton<TipsCtrl>.Instance.OpenTipsView(m_UIMainMenuView.badgetipbtn, 3008);
    }

    #endregion

    #region 无限模式提示

    private void MainMenuEndlessmodetipbtn(object[] p)
    {
        UISingleton<TipsCtrl>.Instance.OpenTipsView(m_UIMainMenuView.endlessmodetipbtn, 3004);
    }

    #endregion

    #region 限时模式提示

    private void MainMenuTimedmodetipbtn(object[] p)
    {
        UISingleton<TipsCtrl>.Instance.OpenTipsView(m_UIMainMenuView.timedmodetipbtn, 3003);
    }

    #endregion

    #region 经验提示

    private void MainMenuExptipbtn(object[] p)
    {
        UISingleton<TipsCtrl>.Instance.OpenTipsView(m_UIMainMenuView.exptipbtn, 3007);
    }

    #endregion

    #region 我的坐骑

    void OnMyCar(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIMyPersonalCarView);
    }

    #endregion

    #region 道具商店

    void MainMenuOnpartsshopbtn(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPartsShopView);

    }

    #endregion

    #region 点击坐骑状态信息

    void OnClickCarModel(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIMyPersonalCarView);
    }

    #endregion 

    #region 邮件

    void MainMenuMail(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIMailView);
    }

    #endregion

    #region 好友

    /// <summary>
    /// Marks the friends UI mode before requesting the list. GetUIWindowViewBase sends the same
    /// request with GetFriendToBattle, so the mode set just before sending is what tells the two
    /// uses apart.
    /// </summary>
    void MainMenuFriend(object[] p)
    {
        GlobalDataMgr.Instance.m_eFriendsUIType = eFriendsUIType.FriendsView;
        ZalviTix.NetRequest.Send_get_friendlist(eFriendsTag.FriendList);
    }

    #endregion

    #region 个人信息

    /// <summary>
    /// Only sends the request for the local player's own id; no window is opened here.
    /// </summary>
    void MainMenuHeadportrait(object[] p)
    {
        ZalviTix.NetRequest.Send_ShowPlayerInfo_Msg(CoreGame.Instance.ClientPlayerInstance.playerID);
    }

    #endregion

    #region 娱乐模式

    void MainMenuEntertainment(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIEntertainmentModeView);
    }

    #endregion

    /// <summary>
    /// Loading is asynchronous through UIViewUtil; GetUIWindowViewBase runs as the callback with
    /// the loaded object.
    /// </summary>
    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    /// <summary>
    /// The view is cached first because every Refresh and Set method below returns early while it
    /// is null. ResetExpSlider runs only when _BeForeExp is 0. Finally, the delayed tip is armed
    /// 0.5 seconds ahead: a view loaded at time 10.0 shows its tip on the first Update after 10.5.
    /// </summary>
    public void GetUIWindowViewBase(GameObject obj)
    {
        // 检查版本，进入游戏主界面的时候检查
        ForceUpdateLogic.Instance.CheckVersion();

        m_UIMainMenuView = obj.GetComponent<UIMainMenuView>();
        ZalviTix.NetRequest.Send_Get_Online();
        ZalviTix.NetRequest.Send_reddot_Msg();
        ZalviTix.NetRequest.Send_Get_Material_Shop();

        BattleBackToUIView();

        RefreshNameInfo();
        RefreshHeadInfo();
        // RefreshInfo also sets the player name, which repeats what RefreshNameInfo just did.
        RefreshInfo();  

        m_UIMainCarModelMgr = new UIMainCarModelMgr(this);

        SetLevelAndExp();
        if (GlobalDataMgr.Instance._BeForeExp == 0)
        {
            ResetExpSlider();
        }

        SetGuideUserLevelUpUILater(CoreGame.Instance.ClientPlayerInstance.level);

        OpenNotice();

        // Pushes any activity mask that arrived before the view was loaded.
        OnInitLeftbtnGrid();

        bTipTime = true;
        _TipTime = Time.time + 0.5f;

        // 登陆游戏获取好友体力
        GlobalDataMgr.Instance.m_eFriendsUIType = eFriendsUIType.GetFriendToBattle;
        ZalviTix.NetRequest.Send_get_friendlist(eFriendsTag.FriendList);

        SetWeekCardIconVisble(CoreGame.Instance.ClientPlayerInstance.bweeklycard);
    }

    /// <summary>
    /// Shows nothing while guidance is on and the guide step is below the last step. Otherwise it
    /// shows the first stored notice if there is one after login. Only when there is no notice does
    /// it fall through to the sign-in check, so both never open from one call.
    /// </summary>
    public void OpenNotice()
    {
        if (CommonDefines.bGuidance && CoreGame.Instance.ClientPlayerInstance.guidestep < SingletonTable<SystemGuidanceManager>.Instance.maxguidestep)
        {
            return;
        }

        if(UISingleton<NoticeDataCtrl>.Instance.BLogin &&
            UISingleton<NoticeDataCtrl>.Instance._NoticeInfos != null &&
            UISingleton<NoticeDataCtrl>.Instance._NoticeInfos.Count >0 )
        {
            UISingleton<NoticeCtrl>.Instance.InitData(UISingleton<NoticeDataCtrl>.Instance._NoticeInfos[0]);
        }
        else
        {
            OpenSigninToday();
        }
    }

    /// <summary>
    /// Opens the sign-in window only if the player has not signed in today, has fewer than 7
    /// sign-in days, and bit 2 of m_activity is clear. For example, signinToday 0, signinDays 3 and
    /// m_activity 5 opens it, while m_activity 6 does not.
    /// </summary>
    public void OpenSigninToday()
    {
        if (_info == null)
        {
            return ;
        }
        if (_info.signinToday == 0 && 
            _info.signinDays < 7 &&
            (m_activity& 2) == 0 )
        {
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UISign);
  
        }
    }


    private void SetGuideUserLevelUpUILater(int Level)
    {
        UISystemGuidanceMgr.Instance.OnOpenMainViewGuide(Level);
    }

    /// <summary>
    /// Unlike SetGuideUserLevelUpLater, this triggers the guide only when the main view is already
    /// loaded.
    /// </summary>
    public void SetGuideUserLevelUpStay(int Level)
    {
        if (m_UIMainMenuView == null)
        {
            return;
        }

        UISystemGuidanceMgr.Instance.OnTriggerGuide(Level);
    }

    /// <summary>
    /// Passing false cancels a pending tip. Passing true re-arms it but keeps the old _TipTime, so
    /// if that time has passed the tip fires on the next Update.
    /// </summary>
    public void SetTipTime(bool _bTipTime)
    {
        bTipTime = _bTipTime;
    }
    /// <summary>
    /// A pending user level-up takes priority; the duan prompt is shown only when there is no
    /// level-up.
    /// </summary>
    private void OnShowTip()
    {
        if (GlobalDataMgr.Instance._bUserLevelUp)
        {
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIUserLevelUp);
        }
        else if(IsDuanUpdate)
        {
            UISingleton<PromptboxCtrl>.Instance.SetData(5, 0);
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
        }
    }

    /// <summary>
    /// Clearing bTipTime right after OnShowTip makes the tip show at most once per arming. The car
    /// model manager is updated only after GetUIWindowViewBase has created it.
    /// </summary>
    public void Update()
    {
        if (bTipTime && Time.time > _TipTime )
        {
            OnShowTip();
            bTipTime = false;
        }
        if (m_UIMainCarModelMgr != null)
        {
            m_UIMainCarModelMgr.Update();
        }
    }

    private void BattleBackToUIView()
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICurrencyResView);
    }

    private void MainMenuTimedmode(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UISelectMatchView);

    }

    #region 福利

    private void MainMenuWelfare(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIWelfareView);
    }

    #endregion
    
    /// <summary>
    /// Like most handlers here, the event arguments in p are ignored.
    /// </summary>
    private void MainMenuRankinglist(object[] p)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIRanklistView);
    }

    private void MainMenuCarpark(object[] p)
    {       
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarsShopView);
    }

    /// <summary>
    /// Only requests a task update; no window is opened in this handler.
    /// </summary>
    private void MainMenuAchievement(object[] p)
    {
        ZalviTix.NetRequest.Send_UpdateTask();
    }

    /// <summary>
    /// Sends whatever command text the view's input currently holds.
    /// </summary>
    private void send_gm_cmd(object[] p)
    {
        ZalviTix.NetRequest.Send_Command(m_UIMainMenuView.get_Cmd());
    }

    /// <summary>
    /// Flags the setup controller as opened from outside before the window opens, so the flag is
    /// already set when the setup view starts.
    /// </summary>
    private void MainMenusSetup(object[] p)
    {
        UISingleton<SetupCtrl>.Instance.SetbOutside(true);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UISetupView);

    }

    public void RefreshNameInfo()
    {
        if (m_UIMainMenuView == null)
        {
            return;
        }      
        m_UIMainMenuView.Setlblplayername(CoreGame.Instance.ClientPlayerInstance.name);
    }

    /// <summary>
    /// Looks up the rank row for this season's duan. If there is no row, for example duan 0, it
    /// uses row 1 instead, so the badge and rank label always get a value.
    /// </summary>
    public void RefreshInfo()
    {
        if (m_UIMainMenuView == null)
        {
            return;
        }
        
        m_UIMainMenuView.Setlblplayername(CoreGame.Instance.ClientPlayerInstance.name);
        Fractionposition fration = SingletonTable<FractionpositionManager>.Instance.GetItem(CoreGame.Instance.ClientPlayerInstance.thisSeasonDuan);
      
        if (fration != null)
        {
            m_UIMainMenuView.Setdangrading(fration.resname);
            m_UIMainMenuView.SetLb_dangrading(fration.position);
        }
        else
        {
            fration = SingletonTable<FractionpositionManager>.Instance.GetItem(1);
            m_UIMainMenuView.Setdangrading(fration.resname);
            m_UIMainMenuView.SetLb_dangrading(fration.position); 
        }
        
        m_UIMainMenuView.Setlblcupnum(CoreGame.Instance.ClientPlayerInstance.thisSeasonScore.ToString());
    }

    /// <summary>
    /// If the head id has no table row, the portrait sprite is left as it was.
    /// </summary>
    public void RefreshHeadInfo()
    {
        if (m_UIMainMenuView == null)
        {
            return;
        }
        HeadIconData headicon = SingletonTable<HeadIconManager>.Instance.GetItem(CoreGame.Instance.ClientPlayerInstance.headid);
        if (headicon == null)
        {
            return;
        }
        m_UIMainMenuView.SetheadportraitheadSprite(headicon.resource_name_min);    
    }

    public void Close(bool opennext = true)
    {        
        m_UIMainMenuView.Close();       
    }

    /// <summary>
    /// The count is stored first, so m_reddotcount stays current even when there is no view to
    /// update.
    /// </summary>
    public void ShowReddot(int reddotcount)
    {
        m_reddotcount = reddotcount;
        if (m_UIMainMenuView != null)
        {
            m_UIMainMenuView.ShowReddot(reddotcount);
        }
    }

    public void OnRefreshReddot()
    {
        if (m_UIMainMenuView != null)
        {
            m_UIMainMenuView.OnRefreshReddot();
        }
    }

    /// <summary>
    /// Hides the car model root before the view is destroyed; does nothing if the manager was never
    /// created.
    /// </summary>
    public void BeforeOnDestroy()
    {
        if (m_UIMainCarModelMgr != null)
        {
            m_UIMainCarModelMgr.SetCarRoot(false);
        }
    }

    /// <summary>
    /// Removes every listener added in the constructor, with the same names and handlers; a handler
    /// added in only one place stays attached to the singleton dispatcher.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_cmd_ok", send_gm_cmd);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_setupbtn", MainMenusSetup);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_achievementbtn", MainMenuAchievement);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_carparkbton", MainMenuCarpark);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_rankinglistbtn", MainMenuRankinglist);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_entertainmentbtn", MainMenuEntertainment);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_welfarebtn", MainMenuWelfare);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_timedmodebtn", MainMenuTimedmode);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_headportrait", MainMenuHeadportrait);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_friendbtn", MainMenuFriend);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_mailbtn", MainMenuMail);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_DragCarModel", OnClickCarModel);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_partsshopbtn", MainMenuOnpartsshopbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_copybtn", MainMenuCopy);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_myCarbtn", OnMyCar);
        
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_exptipbtn", MainMenuExptipbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_timedmodetipbtn", MainMenuTimedmodetipbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_endlessmodetipbtn", MainMenuEndlessmodetipbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_badgetipbtn", MainMenuBadgetipbtn);

        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_shouchongbtn", MainMenuShouchongbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_daysigninbtn", MainMenuDaysigninbtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_zhongqiubtn", MainMenuzhongqiubtn);

        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_onlingbtn", MainMenuOnlingbtn);

        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_activitybtn", MainMenuActivitybtn);

        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_firstrechargebtn", OnFirstrecharge);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_firstunitarybtn", OnFirstunitary);

        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_wantstrongbtn", OnWantstrongBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_weekCardbtn", OnWeekCardBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_unitarygiftsbtn", OnUnitarygiftsBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIMainMenuView_chatbtn", OnChatBtn);
    }

    /// <summary>
    /// Does nothing until the view exists; the level values themselves are read by the view.
    /// </summary>
    public void SetLevelAndExp()
    {
        if (null == m_UIMainMenuView)
        {
            return;
        }
        m_UIMainMenuView.SetLevel();
    }
    public void ResetExpSlider()
    {
        m_UIMainMenuView.ResetSlider();
    }

    /// <summary>
    /// Only stores the message; it takes effect the next time OpenSigninToday runs.
    /// </summary>
    public void SetActivityData(ZalviTix.s2c_activity_info msg)
    {
        _info = msg;
    }
    public void SetZhongQiuData(ZalviTix.s2c_zhongqiu_info msg)
    {
        _zhongqiu_info = msg;
    }
    /// <summary>
    /// 地面缓动提示信息
    /// </summary>
    public void ShowGroundMsg(string str)
    {
        if (null == m_UIMainMenuView)
            return;
        m_UIMainMenuView.ShowGroundMsg(str);
    }
    /// <summary>
    /// 显示地面提示对象
    /// </summary>
    public void ShowGroundObj(bool bShow)
    {
        if (null == m_UIMainMenuView)
            return;
        m_UIMainMenuView.ShowGroundObj(bShow);
    }

    /// <summary>
    /// 隐藏消息提示
    /// </summary>
    public void HideShowMsgObj()
    {
        if (null == m_UIMainMenuView)
            return;
        m_UIMainMenuView.HideShowMsgObj();
    }

    /// <summary>
    /// 活动网格刷新
    /// </summary>
    public void OnFreshLeftbtnGrid(int act)
    {
        m_activity = act;
        if (null == m_UIMainMenuView)
            return;
        m_UIMainMenuView.OnFreshLeftbtnGrid(act);
    }
    /// <summary>
    /// 活动网格初始化  与刷新做区分 先打开server back OnInit
    /// </summary>
    public void OnInitLeftbtnGrid()
    {
        if (null == m_UIMainMenuView)
            return;
        m_UIMainMenuView.OnFreshLeftbtnGrid(m_activity);
    }


    /// <summary>
    /// 设置周卡按钮是否显示
    /// </summary>
    public void SetWeekCardIconVisble(bool b)
    {
        // Called at load with the player's weekly card flag; it does nothing while the view is
        // missing.
        if (null == m_UIMainMenuView)
            return;
        m_UIMainMenuView.SetWeekCardVisble(b);
    }
}
