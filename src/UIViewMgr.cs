/*
 * Routes window-open requests to the controller that owns each window. The constructor fills a
 * dictionary from UIASSETS_ID to the ISystemCtrl singleton of the matching controller. OpenWindow
 * looks up the ID and calls that controller's OpenView with the same ID, so a controller such as
 * UIRewardTipsCtrl learns which window to open. A new window needs its ID registered here;
 * otherwise OpenWindow throws KeyNotFoundException for it.
 */
using System.Collections.Generic;

public class UIViewMgr : UISingleton<UIViewMgr>
{
    /// <summary>
    /// One entry per window ID; Dictionary.Add throws ArgumentException on a repeated key, so each
    /// ID may appear only once in the constructor.
    /// </summary>
    Dictionary<UIASSETS_ID, ISystemCtrl> m_SystemCtrlDic = new Dictionary<UIASSETS_ID, ISystemCtrl>();

    /// <summary>
    /// Each controller's Instance is fetched here, when UIViewMgr itself is built, not when that
    /// controller's window is first opened.
    /// </summary>
    public UIViewMgr()
    {
        m_SystemCtrlDic.Add(UIASSETS_ID.UILoadingView, UISingleton<LoadingCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UILoginUI, UISingleton<AccountCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIMainMenuView, UISingleton<MainMenuCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIBattlepanel, UISingleton<BattleCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIGameOverpanel, UISingleton<GameOverCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIPartsShopView, UISingleton<PartsShopCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UICurrencyResView, UISingleton<CurrencyResCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIAchievement, UISingleton<AchievementCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIRanklistView, UISingleton<RanklistCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIPromptboxpanel, UISingleton<PromptboxCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIExitPromptboxpanel, UISingleton<ExitPromptboxCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIPlayerInfoView, UISingleton<PlayerInfoCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIMessageView, UISingleton<MessageCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIGoldShopView, UISingleton<GoldShopCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIRefreshView, UISingleton<RefreshCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIRoleCarSelectView, UISingleton<RoleCarSelectCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UISetupView, UISingleton<SetupCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIMatchingView, UISingleton<MatchingCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIWelfareView, UISingleton<WelfareCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIFriendsView, UISingleton<FriendsCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIRoomPromptboxView, UISingleton<RoomPromptboxCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIRoomMatchingView, UISingleton<RoomMatchingCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIEntertainmentModeView, UISingleton<EntertainmentModeCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIMailView, UISingleton<MailCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIMailPromptboxView, UISingleton<MailPromptboxCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIMyPersonalCarView, UISingleton<MyPersonalCarCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UICarLevelUp, UISingleton<UICarLevelUpCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UICarsShopView, UISingleton<CarsShopCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UICarSkillLevelUp, UISingleton<UICarSkillLevelUpCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UICarExchangeView, UISingleton<CarExchangeCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIMaterialShopView, UISingleton<MaterialShopCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIUserLevelUp, UISingleton<UIUserLevelUpCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UITipsView, UISingleton<TipsCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIBattleRewardView, UISingleton<BattleRewardCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIResurgenceView, UISingleton<ResurgenceCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UISign, UISingleton<UISignCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIZhongQiu, UISingleton<UIZhongQiuCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIFirstChargeView, UISingleton<FirstChargeCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UILevelGuideView, UISingleton<LevelGuideCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIRewardTips, UISingleton<UIRewardTipsCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UICpyLevelList, UISingleton<UICpyLevelCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UICheckpointInfoView, UISingleton<CheckpointInfoCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UILineupAdjustmentView, UISingleton<LineupAdjustmentCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIGameoverEvaluateView, UISingleton<GameoverEvaluateCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UINoticeView, UISingleton<NoticeCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIFlutterCharacterView, UISingleton<FlutterCharacterCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIForceUpdate, UISingleton<UIForceUpdateCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UISelectMatchView, UISingleton<SelectMatchCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIActivityView, UISingleton<ActivityCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIWeekCardView, UISingleton<WeekCardCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIRewardlstView, UISingleton<RewardlstCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UITaskTipView, UISingleton<TaskTipCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIWantstrong, UISingleton<WantstrongCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UICarShowView, UISingleton<CarShowCtrl>.Instance);
        m_SystemCtrlDic.Add(UIASSETS_ID.UIChatView, UISingleton<ChatCtrl>.Instance);
    }

    /// <summary>
    /// For example, UICarSkillLevelUpView passes UICarsShopView, which reaches
    /// CarsShopCtrl.OpenView(UICarsShopView). An ID with no entry throws KeyNotFoundException.
    /// </summary>
    public void OpenWindow(UIASSETS_ID type)
    {
        m_SystemCtrlDic[type].OpenView(type);
    }
}
