public class UIConstDefine
{
    #region UILogOnView
    //Loginbutton
    public const string UILogOnView_btnLogOn = "UILogOnView_btnLogOn";
    //QQlogin
    public const string UILogOnView_qq = "UILogOnView_qq";
    //WeChatlogin
    public const string UILogOnView_wx = "UILogOnView_wx";
    //registerbutton
    public const string UILogOnView_registerBtn = "UILogOnView_registerBtn";
    //modifyIPbutton
    public const string UILogOnView_IPBtn = "UILogOnView_IPBtn";
    //back
    public const string UILogOnView_btnToBack = "UILogOnView_btnToBack";
    //Unregisteredlogin
    public const string UILogOnView_Btn_Loginnoacc = "UILogOnView_Btn_Loginnoacc";
    #endregion
    #region UIMainMenuView
    //compound
    public const string UIMainMenuView_cmdokbtn = "UIMainMenuView_cmd_ok";
    //setup
    public const string UIMainMenuView_setupbtn = "UIMainMenuView_setupbtn";
    //Benefits
    public const string UIMainMenuView_welfarebtn = "UIMainMenuView_welfarebtn";
    //achievement
    public const string UIMainMenuView_achievementbtn = "UIMainMenuView_achievementbtn";
    //list of rankings
    public const string UIMainMenuView_rankinglistbtn = "UIMainMenuView_rankinglistbtn";
    //chat
    public const string UIMainMenuView_chatbtn = "UIMainMenuView_chatbtn";
    //Entertainment
    public const string UIMainMenuView_entertainmentbtn = "UIMainMenuView_entertainmentbtn";
    //dungeon
    public const string UIMainMenuView_copybtn = "UIMainMenuView_copybtn";
    //Car parking lot
    public const string UIMainMenuView_carparkbton = "UIMainMenuView_carparkbton";
    //Endless mode
    public const string UIMainMenuView_endlessmodebtn = "UIMainMenuView_endlessmodebtn";
    //time-limited challenge
    public const string UIMainMenuView_timedmodebtn = "UIMainMenuView_timedmodebtn";
    //head
    public const string UIMainMenuView_headportrait = "UIMainMenuView_headportrait";
    //friend
    public const string UIMainMenuView_friendbtn = "UIMainMenuView_friendbtn";
    //mail
    public const string UIMainMenuView_mailbtn = "UIMainMenuView_mailbtn";
    //Drag the model out of the car
    public const string UIMainMenuView_DragCarModel = "UIMainMenuView_DragCarModel";
    //Car exchange
    public const string UIMainMenuView_carexchangebtn = "UIMainMenuView_carexchangebtn";
    //parts mall
    public const string UIMainMenuView_partsshopbtn = "UIMainMenuView_partsshopbtn";
    //Lucky value
    public const string UIMainMenuView_luckybtn = "UIMainMenuView_luckybtn";
    //my car
    public const string UIMainMenuView_myCarbtn = "UIMainMenuView_myCarbtn";
    //Exp icon
    public const string UIMainMenuView_exptipbtn = "UIMainMenuView_exptipbtn";
    //icon limit time challenge
    public const string UIMainMenuView_timedmodetipbtn = "UIMainMenuView_timedmodetipbtn";
    //endless challenge icon
    public const string UIMainMenuView_endlessmodetipbtn = "UIMainMenuView_endlessmodetipbtn";
    //badge icon
    public const string UIMainMenuView_badgetipbtn = "UIMainMenuView_badgetipbtn";
    //first charge
    public const string UIMainMenuView_shouchongbtn = "UIMainMenuView_shouchongbtn";
    //Sign in for 7 days
    public const string UIMainMenuView_daysigninbtn = "UIMainMenuView_daysigninbtn";
    //MID-Autumn Festival
    public const string UIMainMenuView_zhongqiubtn = "UIMainMenuView_zhongqiubtn";

    #region Add resource files Second micro client
    //MaterialsMall
    public const string UIMainMenuView_MaterialsMallbtn = "UIMainMenuView_MaterialsMallbtn";
    #endregion

    //Reward for staying online
    public const string UIMainMenuView_onlingbtn = "UIMainMenuView_onlingbtn";
    //Activity Center
    public const string UIMainMenuView_activitybtn = "UIMainMenuView_activitybtn";
    //First charge
    public const string UIMainMenuView_firstrechargebtn = "UIMainMenuView_firstrechargebtn";
    // New first
    public const string UIMainMenuView_firstunitarybtn = "UIMainMenuView_firstunitarybtn";
    // weekCard
    public const string UIMainMenuView_weekCardbtn = "UIMainMenuView_weekCardbtn";
    //I want to be strong
    public const string UIMainMenuView_wantstrongbtn = "UIMainMenuView_wantstrongbtn";
    //Individual package
    public const string UIMainMenuView_unitarygiftsbtn = "UIMainMenuView_unitarygiftsbtn";
    #endregion

    #region UIPlayerInfoView
    //nickname change button
    public const string UIPlayerInfoView_renamebtn = "UIPlayerInfoView_changename";
    //Avatar change button
    public const string UIPlayerInfoView_changeportraitbtn = "UIPlayerInfoView_changehead";
    //Name Change Button
    public const string UIPlayerInfoView_renameokbtn = "UIPlayerInfoView_renamebtn";
    //random name button
    public const string UIPlayerInfoView_randomnamebtn = "UIPlayerInfoView_reheadbtn";
    //Page left button
    public const string UIPlayerInfoView_btn_left = "UIPlayerInfoView_btn_left";
    //Page right button
    public const string UIPlayerInfoView_btn_right = "UIPlayerInfoView_btn_right";
    #endregion

    #region UIRanklistView
    //Current Season button
    public const string UIRanklistView_currseasonbtn = "UIRanklistView_currseasonbtn";
    //Badge Store button
    public const string UIRanklistView_badgeshopbtn = "UIRanklistView_badgeshopbtn";
    //Endless history button
    public const string UIRanklistView_endlesshistorybtn = "UIRanklistView_endlesshistorybtn";
    //Receive Award buttonbutton
    public const string UIRanklistView_receiveawardbtnbtn = "UIRanklistView_receiveawardbtnbtn";
    //Rankings icon
    public const string UIRanklistView_ranktipbtn = "UIRanklistView_ranktipbtn";
    //Ranking Rules
    public const string UIRanklistView_rankrulebtn = "UIRanklistView_rankrulebtn";
    #endregion

    #region UISetupView
    //Small horn
    public const string UISetupView_soundoffbtn = "UISetupView_soundoffbtn";
    //Small horn gray button
    public const string UISetupView_soundoffgraybtn = "UISetupView_soundoffgraybtn";
    //background music
    public const string UISetupView_musicoffbtn = "UISetupView_musicoffbtn";
    //Background music gray button
    public const string UISetupView_musicoffgraybtn = "UISetupView_musicoffgraybtn";
    //Shock Off button
    public const string UISetupView_shockOffBtn = "UISetupView_shockOffBtn";
    //Shockoff button gray
    public const string UISetupView_shockOffgrayBtn = "UISetupView_shockOffgrayBtn";
    //Back button
    public const string UISetupView_BackBtnAbout = "UISetupView_BackBtnAbout";
    //about button
    public const string UISetupView_AboutBtn = "UISetupView_AboutBtn";
    //quit game button
    public const string UISetupView_ExitGameBtn = "UISetupView_ExitGameBtn";
    //switch account button
    public const string UISetupView_ExitAccBtn = "UISetupView_ExitAccBtn";
    //Quit the union button
    public const string UISetupView_ExitCouncilBtn = "UISetupView_ExitCouncilBtn";
    //touch button
    public const string UISetupView_TouchBtn = "UISetupView_TouchBtn";
    //nitro switch button
    public const string UISetupView_PatternSwitchoverBtn = "UISetupView_PatternSwitchoverBtn";
    //Joystick button
    public const string UISetupView_JoystickBtn = "UISetupView_JoystickBtn";
    //Low Angle Button
    public const string UISetupView_LowAngleBtn = "UISetupView_LowAngleBtn";
    //High angle button
    public const string UISetupView_HighAngleBtn = "UISetupView_HighAngleBtn";
    #endregion

    //UITopView
    //exchange button

    public const string UISetupView_exchangeBtn = "UISetupView_exchangeBtn";

    #region UIRoleCarSelectView
    //Car Options Left Button
    public const string UIRoleCarSelectView_leftbtn = "UIRoleCarSelectView_leftbtn";
    //Car Splitter Right Button
    public const string UIRoleCarSelectView_rightbtn = "UIRoleCarSelectView_rightbtn";
    //Car Options Random Button
    public const string UIRoleCarSelectView_randombtn = "UIRoleCarSelectView_randombtn";
    //Confirm button
    public const string UIRoleCarSelectView_confirmbtn = "UIRoleCarSelectView_confirmbtn";
    //Submit button
    public const string UISetupView_SubmitBtn = "UISetupView_SubmitBtn";
    #endregion

    #region UIAchievementView
    //daily quest
    public const string UIAchievementView_dailytaskbtn = "UIAchievementView_dailytaskbtn";
    //Acquisition target
    public const string UIAchievementView_acquisitionbtn = "UIAchievementView_acquisitionbtn";
    #endregion

    #region UIMessageView
    //OK button
    public const string UIMessageView_OKbtn = "UIMessageView_OKbtn";
    // cancel button
    public const string UIMessageView_Cancelbtn = "UIMessageView_Cancelbtn";
    #endregion

    #region UIShopView
    //Go to gold button
    public const string UIShopView_btnToGold = "UIShopView_btnToGold";
    #endregion

    #region UIGoldShopView
    //Go Store Button
    public const string UIGoldShopView_btnToShop = "UIGoldShopView_btnToShop";
    #endregion

    #region UIBattleView
    //afterburner button
    public const string UIBattleView_btnAccSpeed = "UIBattleView_btnAccSpeed";
    //Quit match button
    public const string UIBattleView_quitbureaubtn = "UIBattleView_quitbureaubtn";
    //View Angle Switch button
    public const string UIBattleView_cameraviewbtn = "UIBattleView_cameraviewbtn";
    #endregion

    #region UIGameOverpanel
    //Complete exit button
    public const string UIGameOverpanel_Btn_exit = "UIGameOverpanel_Btn_exit";
    #endregion

    #region UIGameoverEvaluateView
    //Complete exit button
    public const string UIGameoverEvaluateView_Btn_exit = "UIGameoverEvaluateView_Btn_exit";
    /// <summary>
    /// This value differs from UIGameoverEvaluateView_Btn_exit just above it, so the two controls
    /// on the same view stay separate. Keep the suffixes distinct if either one is renamed.
    /// </summary>
    public const string UIGameoverEvaluateView_Btn_Return = "UIGameoverEvaluateView_Btn_Return";
    #endregion

    #region UIBattleRewardView
    //Close button
    public const string UIBattleRewardView_Btn_exit = "UIBattleRewardView_Btn_exit";
    //Confirm button
    public const string UIBattleRewardView_Btn_confirm = "UIBattleRewardView_Btn_confirm";
    //Luck Bonus Close button
    public const string UIBattleRewardView_Btn_luckexit = "UIBattleRewardView_Btn_luckexit";
    #endregion

    #region UIResurgenceView
    //Revive button
    public const string UIResurgenceView_Btn_resurgence = "UIResurgenceView_Btn_resurgence";
    //Quit button
    public const string UIResurgenceView_Btn_exit = "UIResurgenceView_Btn_exit";
    #endregion

    #region UICarparkpanel
    //kart button
    public const string UICarparkpanel_Btn_Carpark = "UICarparkpanel_Btn_Carpark";
    //aura button
    public const string UICarparkpanel_Btn_aureole = "UICarparkpanel_Btn_aureole";
    //Store button
    public const string UICarparkpanel_Btn_shop = "UICarparkpanel_Btn_shop";
    //Personal garage button
    public const string UICarparkpanel_Btn_meCatpark = "UICarparkpanel_Btn_meCatpark";
    //Close button
    public const string UICarparkpanel_Btn_exit = "UICarparkpanel_Btn_exit";
    #endregion

    #region UIPromptboxview
    //Gold Ad Button
    public const string UIPromptboxView_Btn_goldadvertisement = "UIPromptboxpanel_Btn_goldadvertisement";
    //Gold exchange button
    public const string UIPromptboxview_Btn_goldexchange = "UIPromptboxpanel_Btn_goldexchange";
    // Confirm button
    public const string UIPromptboxView_Btn_Surebuy = "UIPromptboxView_Btn_Surebuy";
    //cancel button
    public const string UIPromptboxview_Btn_undo = "UIPromptboxview_Btn_exit";
    //Diamond Ad Button
    public const string UIPromptboxView_Btn_diamondadvertisement = "UIPromptboxView_Btn_diamondadvertisement";
    //Diamond Redeem button
    public const string UIPromptboxview_Btn_diamondexchange = "UIPromptboxview_Btn_diamondexchange";
    //Prompt box light blue background button
    public const string UIPromptboxview_Btn_PromptboxBg = "UIPromptboxpanel_Btn_PromptboxBg";
    //Tips close button
    public const string UIPromptboxview_Btn_PromPtBoxExit = "UIPromptboxpanel_Btn_PromPtBoxExit";
    #endregion

    #region UIRoomPromptboxview
    // Reject button
    public const string UIRoomPromptboxView_Btn_refuse = "UIRoomPromptboxView_Btn_refuse";
    //Accept button
    public const string UIRoomPromptboxView_Btn_accept = "UIRoomPromptboxView_Btn_accept";
    //unteam button
    public const string UIRoomPromptboxView_Btn_Delete = "UIRoomPromptboxView_Btn_Delete";
    //cancel button
    public const string UIRoomPromptboxView_Btn_cancel = "UIRoomPromptboxView_Btn_cancel";
    #endregion

    #region UIExitPromptboxView
    //Confirm the exit button
    public const string UIExitPromptboxView_Btn_ExitGame = "UIPromptboxView_Btn_ExitGame";
    //Cancel the exit button
    public const string UIExitPromptboxView_Btn_NoExitGame = "UIPromptboxView_Btn_NoExitGame";
    //Confirm quit match button
    public const string UIExitPromptboxView_Btn_ExitBureau = "UIPromptboxView_Btn_ExitBureau";
    //Cancel quit match button
    public const string UIExitPromptboxView_Btn_NoExitBureau = "UIPromptboxView_Btn_NoExitBureau";
    #endregion

    #region UICurrencyResView
    //Diamond recharge button
    public const string UICurrencyResView_Btn_AddGem = "UICurrencyResView_Btn_AddGem";
    //Gold coins are topped up
    public const string UICurrencyResView_Btn_AddGold = "UICurrencyResView_Btn_AddGold";
    //diamond purchase
    public const string UICurrencyResView_Btn_tipGem = "UICurrencyResView_Btn_tipGem";
    //Gold coin purchase
    public const string UICurrencyResView_Btn_tipGold = "UICurrencyResView_Btn_tipGold";
    #endregion

    #region UIGoldShopView
    //close button
    public const string UIGoldShopView_Btn_Exit = "UIGoldShopView_Btn_Exit";
    //left button
    public const string UIGoldShopView_Btn_left = "UIGoldShopView_Btn_left";
    //Right button
    public const string UIGoldShopView_Btn_right = "UIGoldShopView_Btn_right";
    #endregion

    #region UIFriendsView
    //friend
    public const string UIFriendsView_Btn_friendbtn = "UIFriendsView_Btn_friendbtn";
    //Friend Request
    public const string UIFriendsView_Btn_auditbtn = "UIFriendsView_Btn_auditbtn";
    //Add buddy
    public const string UIFriendsView_Btn_addFriendbtn = "UIFriendsView_Btn_addFriendbtn";
    //search
    public const string UIFriendsView_Btn_searchbtn = "UIFriendsView_Btn_searchbtn";
    #endregion

    #region UIRoomMatchingView
    //Start button
    public const string UIRoomMatchingView_beganBtn = "UIRoomMatchingView_beganBtn";
    //Close button
    public const string UIRoomMatchingView_CloseBtn = "UIRoomMatchingView_CloseBtn";
    #endregion

    #region UIEntertainmentModeView
    //1v1 Mode Button
    public const string UIEntertainmentModeView_mode1v1Btn = "UIEntertainmentModeView_mode1v1Btn";
    //2v2 pattern button
    public const string UIEntertainmentModeView_mode2v2Btn = "UIEntertainmentModeView_mode2v2Btn";
    //3v3 Mode Button
    public const string UIEntertainmentModeView_mode3v3Btn = "UIEntertainmentModeView_mode3v3Btn";
    //Cut mode button
    public const string UIEntertainmentModeView_switchoverBtn = "UIEntertainmentModeView_switchoverBtn";
    //Click to start the game
    public const string UIEntertainmentModeView_beganBtn = "UIEntertainmentModeView_beganBtn";
    //Team invitation interface refuses to button
    public const string UIEntertainmentModeView_refuseBtn = "UIEntertainmentModeView_refuseBtn";
    //Team Invitation Interface Accept Button
    public const string UIEntertainmentModeView_acceptBtn = "UIEntertainmentModeView_acceptBtn";
    #endregion

    #region UIMailPromptboxView
    //Receive button
    public const string UIMailPromptboxView_Btn_Receive = "UIMailPromptboxView_Btn_Receive";
    //Confirm button
    public const string UIMailPromptboxView_Btn_confirm = "UIMailPromptboxView_Btn_confirm";
    //return button
    public const string UIMailPromptboxView_Btn_Back = "UIMailPromptboxView_Btn_Back";
    #endregion

    #region UIMailView
    //Quick collection button
    public const string UIMailView_Btn_Quickcollection = "UIMailView_Btn_Quickcollection";
    // Quick Delete button
    public const string UIMailView_Btn_delete = "UIMailView_Btn_delete";
    #endregion

    #region UIMyPersonalCar
    //Car Upgrade button
    public const string UIMyPersonalCar_Carupgradebtn = "UIMyPersonalCar_Carupgradebtn";
    //Skill enhancement button
    public const string UIMyPersonalCar_Skillstrengthenbtn = "UIMyPersonalCar_Skillstrengthenbtn";
    //Personal Car Assembly button
    public const string UIMyPersonalCar_carassemblebtn = "UIMyPersonalCar_carassemblebtn";
    #endregion

    #region UICarsShopView
    //Check Pay button
    public const string UICarsShopView_purchasebtn = "UICarsShopView_purchasebtn";
    //strong
    public const string UICarsShopView_powerbtn = "UICarsShopView_powerbtn";
    //critical rate
    public const string UICarsShopView_bloodbtn = "UICarsShopView_bloodbtn";
    //balance
    public const string UICarsShopView_balancebtn = "UICarsShopView_balancebtn";
    //Personal Garage
    public const string UICarsShopView_carmanagebtn = "UICarsShopView_carmanagebtn";
    //assemble
    public const string UICarsShopView_assemblebtn = "UICarsShopView_assemblebtn";
    //Car Left Arrow
    public const string UICarsShopView_leftArrowbtn = "UICarsShopView_leftArrowbtn";
    //Car Right Arrow
    public const string UICarsShopView_rightArrowbtn = "UICarsShopView_rightArrowbtn";
    //Material acquisition method button
    public const string UICarsShopView_activehuodebtn = "UICarsShopView_activehuodebtn";
    //car button
    public const string UICarsShopView_carsbtn = "UICarsShopView_carsbtn";
    //material button
    public const string UICarsShopView_materialsbtn = "UICarsShopView_materialsbtn";
    //Parts Button
    public const string UICarsShopView_componentbtn = "UICarsShopView_componentbtn";
    //refresh
    public const string UICarsShopView_freshenbtn = "UICarsShopView_freshenbtn";
    #endregion

    #region UIPartsShopView
    //Personal Garage
    public const string UIPartsShopView_Btn_meCatpark = "UIPartsShopView_Btn_meCatpark";
    //Parts Mall
    public const string UIPartsShopView_Btn_PartsShop = "UIPartsShopView_Btn_PartsShop";

    //New button
    public const string UIPartsShopView_Btn_new = "UIPartsShopView_Btn_new";
    //engine
    public const string UIPartsShopView_Btn_Engine = "UIPartsShopView_Btn_Engine";
    //Character
    public const string UIPartsShopView_Btn_Character = "UIPartsShopView_Btn_Character";
    //aerostat
    public const string UIPartsShopView_Btn_Balloon = "UIPartsShopView_Btn_Balloon";
    //accelerator
    public const string UIPartsShopView_Btn_Accelerate = "UIPartsShopView_Btn_Accelerate";
    //moving head decoration
    public const string UIPartsShopView_Btn_Decorate = "UIPartsShopView_Btn_Decorate";

    //refresh
    public const string UIPartsShopView_Btn_Refresh = "UIPartsShopView_Btn_Refresh";
    //Left arrow
    public const string UIPartsShopView_Btn_Left = "UIPartsShopView_Btn_Left";
    //Right arrow
    public const string UIPartsShopView_Btn_Right = "UIPartsShopView_Btn_Right";
    //Headdress
    public const string UIPartsShopView_Btn_Headdress = "UIPartsShopView_Btn_Headdress";
    #endregion

    #region  Add second resource, micro client
    #region UIMaterialShopView
    //Material Page Switcher
    public const string UIMaterialShopView_Btn_Material = "UIMaterialShopView_Btn_Material";
    //Accessory Switch Page
    public const string UIMaterialShopView_Btn_Component = "UIMaterialShopView_Btn_Component";
    //Lucky page switching button
    public const string UIMaterialShopView_Btn_Lucky = "UIMaterialShopView_Btn_Lucky";
    //refresh button
    public const string UIMaterialShopView_Btn_Refresh = "UIMaterialShopView_Btn_Refresh";
    //Start luck button
    public const string UIMaterialShopView_Btn_startluck = "UIMaterialShopView_Btn_startluck";
    //Close button
    public const string UIMaterialShopView_Btn_Exit = "UIMaterialShopView_Btn_Exit";
    #endregion
    #region UILuckyView
    //LuckyView Start button
    public const string UILuckyView_Btn_Start = "UILuckyView_Btn_Start";
    //LuckyView OK button
    public const string UILuckyView_Btn_Sure = "UILuckyView_Btn_Sure";
    //LuckyView Close button
    public const string UILuckyView_Btn_Exit = "UILuckyView_Btn_Exit";
    #endregion
    #endregion

    #region UITipsView
    //Close button
    public const string UITipsView_Btn_exit = "UITipsView_Btn_exit";
    #endregion

    #region UICarExchangeView
    // Switch button 
    public const string UICarExchangeView_exchangebtn = "UICarExchangeView_exchangebtn";
    //Gold replenish button 
    public const string UICarExchangeView_replenishbtn = "UICarExchangeView_replenishbtn";
    //Gold sale button 
    public const string UICarExchangeView_selloutbtn = "UICarExchangeView_selloutbtn";
    //strong 
    public const string UICarExchangeView_powerbtn = "UICarExchangeView_powerbtn";
    //critical rate 
    public const string UICarExchangeView_bloodbtn = "UICarExchangeView_bloodbtn";
    //balance 
    public const string UICarExchangeView_balancebtn = "UICarExchangeView_balancebtn";
    //Car exchange tip 
    public const string UICarExchangeView_carexchangetipbtn = "UICarExchangeView_carexchangetipbtn";
    //Car Left Arrow 
    public const string UICarExchangeView_leftArrowbtn = "UICarExchangeView_leftArrowbtn";
    //Car Right Arrow 
    public const string UICarExchangeView_rightArrowbtn = "UICarExchangeView_rightArrowbtn";
    #endregion

    #region UIFirstChargeView
    //Go to recharge
    public const string UIFirstChargeView_promptlygobtn = "UIFirstChargeView_promptlygobtn";
    //Receive Recharge Gift
    public const string UIFirstChargeView_receiveawardbtn = "UIFirstChargeView_receiveawardbtn";
    #endregion

    #region UILevelGuideView
    //Turn left button
    public const string UILevelGuideView_turningLeftbtn = "UILevelGuideView_turningLeftbtn";
    //Turn right button
    public const string UILevelGuideView_turningRightbtn = "UILevelGuideView_turningRightbtn";
    //Confirm options
    public const string UILevelGuideView_confirmbtn = "UILevelGuideView_confirmbtn";
    //check button
    public const string UILevelGuideView_checkbtn = "UILevelGuideView_checkbtn";
    //turn off button
    public const string UILevelGuideView_closebtn = "UILevelGuideView_closebtn";
    #endregion

    #region FirstView05
    //Official Announcement Close Button
    public const string UINoticeView_Btn_Close = "UINoticeView_Btn_Close";
    #endregion

    #region UICheckpointInfoView
    //Check lineup button
    public const string UICheckpointInfoView_Btn_Changelineup = "UICheckpointInfoView_Btn_Changelineup";
    //Play button
    public const string UICheckpointInfoView_Btn_StartCheckpoint = "UICheckpointInfoView_Btn_StartCheckpoint";
    #endregion

    #region UISelectMatchView
    //personal game button
    public const string UISelectMatchView_Btn_personal = "UISelectMatchView_Btn_personal";
    //Team games button
    public const string UISelectMatchView_Btn_team = "UISelectMatchView_Btn_team";
    #endregion
    #region MainView
    // Fortune Bag 
    public const string UIActivityView_luckyboxBtn = "UIActivityView_luckyboxBtn";
    //Growth goods 
    public const string UIActivityView_growupgoodBtn = "UIActivityView_growupgoodBtn";
    //Single Recharge Gift 
    public const string UIActivityView_singlerechargeBtn = "UIActivityView_singlerechargeBtn";
    //First recharge gift 
    public const string UIActivityView_firstrechargeBtn = "UIActivityView_firstrechargeBtn";
    //Painting Red Egg Shell 
    public const string UIActivityView_paintredeggshellBtn = "UIActivityView_paintredeggshellBtn";
    //One-time recharge gift 
    public const string UIActivityView_unitaryrechargeBtn = "UIActivityView_unitaryrechargeBtn";
    //Official Announcement 
    public const string UIActivityView_noticeBtn = "UIActivityView_noticeBtn";
    //Gift Exchange Center 
    public const string UIActivityView_giftsexchangeBtn = "UIActivityView_giftsexchangeBtn";
    // Growth Fund 
    public const string UIActivityView_growthfundBtn = "UIActivityView_growthfundBtn";
    // Single Pack
    public const string UIActivityView_unitarygiftsBtn = "UIActivityView_unitarygiftsBtn";
    // Total Recharge 
    public const string UIActivityView_totalrechargeBtn = "UIActivityView_totalrechargeBtn";
    // Everyday Recharge 
    public const string UIActivityView_dailyfirstrechargeBtn = "UIActivityView_dailyfirstrechargeBtn";
    // Double Gold Competition 
    public const string UIActivityView_doubleGoldContestBtn = "UIActivityView_doubleGoldContestBtn";
    // store preferential Prompted 
    public const string UIActivityView_shopDiscountBtn = "UIActivityView_shopDiscountBtn";
    // Limited Time to Exchange for Parts 
    public const string UIActivityView_LimitExchangeBtn = "UIActivityView_LimitExchangeBtn";
    //Frenzied Bombardment 
    public const string UIActivityView_FrenziedBattleBtn = "UIActivityView_FrenziedBattleBtn";

    #region Item
    #region ActiluckyboxItem
    /// <summary>
    /// The Acti...Item constants below differ from the button names above. Each value is a
    /// slash-separated path beginning "UI/Item/" rather than a single control name, and it names
    /// the list-item prefab for the matching UIActivityView tab. The part after the last slash
    /// repeats the field name. The path must stay identical to where the asset lives, so moving or
    /// renaming the prefab means changing this string to match.
    /// </summary>
    public const string ActiluckyboxItem = "UI/Item/ActiluckyboxItem";
    #endregion

    #region ActigrowupgoodItem
    /// <summary>
    /// This path must keep matching the prefab location. Its last segment is the same text as the
    /// field name.
    /// </summary>
    public const string ActigrowupgoodItem = "UI/Item/ActigrowupgoodItem";
    #endregion

    #region ActisinglerechargeItem
    /// <summary>
    /// This path must keep matching the prefab location. Its last segment is the same text as the
    /// field name.
    /// </summary>
    public const string ActisinglerechargeItem = "UI/Item/ActisinglerechargeItem";
    #endregion

    #region ActipaintredeggshellItem
    /// <summary>
    /// This path must keep matching the prefab location. Its last segment is the same text as the
    /// field name.
    /// </summary>
    public const string ActipaintredeggshellItem = "UI/Item/ActipaintredeggshellItem";
    #endregion

    #region ActifirstrechargeItem
    /// <summary>
    /// This path must keep matching the prefab location. Its last segment is the same text as the
    /// field name.
    /// </summary>
    public const string ActifirstrechargeItem = "UI/Item/ActifirstrechargeItem";
    #endregion

    #region ActiunitaryrechargeItem
    /// <summary>
    /// This path must keep matching the prefab location. Its last segment is the same text as the
    /// field name.
    /// </summary>
    public const string ActiunitaryrechargeItem = "UI/Item/ActiunitaryrechargeItem";
    #endregion
    #region ActigrowthfundItem
    /// <summary>
    /// This path must keep matching the prefab location. Its last segment is the same text as the
    /// field name.
    /// </summary>
    public const string ActigrowthfundItem = "UI/Item/ActigrowthfundItem";
    #endregion
    #region ActiunitarygiftsItem
    /// <summary>
    /// This path must keep matching the prefab location. Its last segment is the same text as the
    /// field name.
    /// </summary>
    public const string ActiunitarygiftsItem = "UI/Item/ActiunitarygiftsItem";
    #endregion
    #region ActiTotalrechargeItem
    /// <summary>
    /// The capital T in "Totalrecharge" is part of the path. Any lookup that matches the text
    /// exactly needs the same casing as the asset name.
    /// </summary>
    public const string ActiTotalrechargeItem = "UI/Item/ActiTotalrechargeItem";
    #endregion
    #region ActinoticeItem
    /// <summary>
    /// This path must keep matching the prefab location. Its last segment is the same text as the
    /// field name.
    /// </summary>
    public const string ActinoticeItem = "UI/Item/ActinoticeItem";
    #endregion

    #region ActigiftsexchangeItem
    /// <summary>
    /// This path must keep matching the prefab location. Its last segment is the same text as the
    /// field name.
    /// </summary>
    public const string ActigiftsexchangeItem = "UI/Item/ActigiftsexchangeItem";
    #endregion

    #region ActidailyfirstrechargeItem
    /// <summary>
    /// This path must keep matching the prefab location. Its last segment is the same text as the
    /// field name.
    /// </summary>
    public const string ActidailyfirstrechargeItem = "UI/Item/ActidailyfirstrechargeItem";
    #endregion
    #region ActiDoubleGoldContestItem
    /// <summary>
    /// Mixed casing ("DoubleGoldContest") is part of the path and must match the asset name as
    /// written.
    /// </summary>
    public const string ActiDoubleGoldContestItem = "UI/Item/ActiDoubleGoldContestItem";
    #endregion
    #region ActiShopDiscountItem
    /// <summary>
    /// Mixed casing ("ShopDiscount") is part of the path and must match the asset name as written.
    /// </summary>
    public const string ActiShopDiscountItem = "UI/Item/ActiShopDiscountItem";
    #endregion
    #region ActiLimitExchangeItem
    /// <summary>
    /// Mixed casing ("LimitExchange") is part of the path and must match the asset name as written.
    /// </summary>
    public const string ActiLimitExchangeItem = "UI/Item/ActiLimitExchangeItem";
    #endregion
    #region ActiFrenziedBattleItem
    /// <summary>
    /// Mixed casing ("FrenziedBattle") is part of the path and must match the asset name as
    /// written.
    /// </summary>
    public const string ActiFrenziedBattleItem = "UI/Item/ActiFrenziedBattleItem";
    #endregion
    #endregion
    #endregion
    #region Add resource files Second micro client
    #region UIWeekCardView
    //Receive button
    public const string UIWeekCardView_ReceiveBtn = "UIWeekCardView_ReceiveBtn";
    //Recharge button
    public const string UIWeekCardView_GoRechargeBtn = "UIWeekCardView_GoRechargeBtn";
    //Received
    public const string UIWeekCardView_AreadyReceiveBtn = "UIWeekCardView_AreadyReceiveBtn";
    //Diamonds are activated
    public const string UIWeekCardView_GemActiviteBtn = "UIWeekCardView_GemActiviteBtn";
    #endregion
    #region UIWantstrong  //I want to be strong
    //Upgrade Page
    public const string UIWantstrong_levelupbtn = "UIWantstrong_levelupbtn";
    // Outfit page
    public const string UIWantstrong_fittbtn = "UIWantstrong_fittbtn";
    //Overall Strength Page
    public const string UIWantstrong_combtn = "UIWantstrong_combtn";
    //Select a reward page
    public const string UIWantstrong_goldbtn = "UIWantstrong_goldbtn";
    //I want to be stronger,click
    public const string UIWantstrong_wantstrongbtn = "UIWantstrong_wantstrongbtn";
    //car button
    public const string UIWantstrong_carbtn = "UIWantstrong_carbtn";
    #endregion
    #endregion
    #region UIChatView
    //World button
    public const string UIChatView_wordbtn = "UIChatView_wordbtn";
    //Private chat button
    public const string UIChatView_Privatechatbtn = "UIChatView_Privatechatbtn";
    //Recently open the button
    public const string UIChatView_Latelybtn = "UIChatView_Latelybtn";
    //Friend button
    public const string UIChatView_frienbtn = "UIChatView_frienbtn";
    //Clear button
    public const string UIChatView_clearbtn = "UIChatView_clearbtn";
    //send button
    public const string UIChatView_sendbtn = "UIChatView_sendbtn";
    //private chat  ->Friend page ->Send button
    public const string UIChatView_friendsendbtn = "UIChatView_friendsendbtn";
    #endregion
}
