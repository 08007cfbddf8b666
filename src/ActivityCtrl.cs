/*
 * Runs the activity window. It listens for the left-hand tab button events and builds each tab's
 * panel prefab under the view's result node the first time that tab is shown. It feeds each panel
 * from server messages cached in its fields. The Set* methods always cache a message, but push it
 * to its panel only when the window and that panel exist; the On*Init methods replay the cache
 * when a tab opens. The red-dot methods pick each tab's badge from the cached messages, config
 * tables, GlobalFunc state and PlayerPrefs keys. For four tabs, the bActiveOpen methods must run
 * first, because they set the flags those checks read.
 */
using UnityEngine;
using static UnityEngine.Object;
using ZalviTix;
using System;
using System.Globalization;

public class ActivityCtrl : UISingleton<ActivityCtrl>, ISystemCtrl {
    /// <summary>
    /// Set when the window prefab is built in GetUIWindowViewBase. Every push to the UI checks it
    /// for null, so data can arrive before the window opens.
    /// </summary>
    public UIActivityView m_UIActivityView;
    /// <summary>
    /// Reloaded from ActivityDataManager each time the window opens, then handed to the view to
    /// name the left-hand buttons.
    /// </summary>
    public ActivityData[] m_ActivityDatas;//所有活动列表
    /// <summary>
    /// Each s2c_* field keeps the latest server message of its kind. The fields persist while the
    /// window is closed, and the On*Init methods pass them to the panels when a tab opens.
    /// </summary>
    public s2c_1yuan_info m_s2c_1yuan_info;//任性礼包信息
    public s2c_charge_egg m_s2c_charge_egg;//龙蛋
    public s2c_first_charge m_s2c_first_charge;//首充活动
    public s2c_user_charge_rmb m_s2c_user_charge_rmb;//充值活动
    public s2c_chest_info m_s2c_chest_info;
    public s2c_grow_found m_s2c_grow_found;
    public s2c_1yuan_charge m_s2c_1yuan_charge;
    public s2c_daily_charge m_s2c_daily_charge;
    public s2c_daily_first_charge m_s2c_daily_first_charge;
    /// <summary>
    /// Holds the last value passed to OnGrowupgoodInit; OnSwitch passes it back in when the
    /// growupgood tab is shown again.
    /// </summary>
    public int level;
    /// <summary>
    /// The tab OnSwitch shows. It survives closing the window, so the next open shows the same tab
    /// unless SetActivitytype or OnBeforeOnBack changes it.
    /// </summary>
    private Activitytype m_Activitytype;
    /// <summary>
    /// Stored by OnFreshLeftbtnGrid and applied to the view's left grid only when OnInitLeftbtnGrid
    /// runs.
    /// </summary>
    private int m_activity;
    /// <summary>
    /// These four flags gate the matching red-dot checks. They stay false until bActiveOpen (ids 12
    /// to 14) or bDoubleGoldActiveOpen sets them. While a flag is false, its check returns false
    /// without touching the view's dot.
    /// </summary>
    private bool bShopDiscount;//商店折扣开启
    private bool bLimitExchange;//限时兑换开启
    private bool bFrenziedBattle;//疯狂对战开启
    private bool bDoubleGoldContest;//双倍金币竞赛开启

    public ActivityCtrl() {
        // Subscribes one handler per button event name. Dispose removes them by the same name and
        // delegate, so a new tab button needs an entry in both places.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_luckyboxBtn", OnLuckybox);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_growupgoodBtn", OnGrowupgood);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_firstrechargeBtn", OnFirstrecharge);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_paintredeggshellBtn", OnPaintredeggshell);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_unitaryrechargeBtn", OnUnitaryrecharge);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_giftsexchangeBtn", OnGiftsexchange);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_growthfundBtn", OnGrowthfund);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_unitarygiftsBtn", OnUnitarygifts);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_totalrechargeBtn", OnTotalrecharge);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_dailyfirstrechargeBtn", OnDailyfirstrecharge);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_doubleGoldContestBtn",OnDoubleGoldContest);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_shopDiscountBtn",OnShopDiscount);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_LimitExchangeBtn",OnLimitExchange);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIActivityView_FrenziedBattleBtn",OnFrenziedBattle);
    }

    /// <summary>
    /// Only records the tab. Nothing changes on screen until OnSwitch runs, either from
    /// GetUIWindowViewBase on open or from a click handler.
    /// </summary>
    public void SetActivitytype(Activitytype _Activitytype) {
        m_Activitytype = _Activitytype;
    }

    /// <summary>
    /// GetUIWindowViewBase is passed as the callback that receives the created window object. Set
    /// the tab with SetActivitytype before calling, so the window opens on it.
    /// </summary>
    public void OpenView(UIASSETS_ID type) {
        //通过资源创建GameObject，并执行统一的初始化逻辑
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    /// <summary>
    /// The order matters: the view must be stored before OnSwitch and the red-dot calls can reach
    /// it, and the button names need m_ActivityDatas. The two requests are only sent here, so each
    /// panel first shows whatever is cached, and later Set* calls refresh it.
    /// </summary>
    public void GetUIWindowViewBase(GameObject obj) {
        //获取UI活动界面控制器
        m_UIActivityView = obj.GetComponent<UIActivityView>();
        //初始化所有活动列表
        m_ActivityDatas = SingletonTable<ActivityDataManager>.Instance.GetAllItem();
        //设置左边滚动条目按钮名字
        m_UIActivityView.SetUIBtnName(m_ActivityDatas);
        //请求等级礼包
        NetRequest.Send_Get_level_reward();
        //请求宝箱活动
        NetRequest.Send_get_chest();
        //显示对应的活动界面子节点预制体
        OnSwitch();
        //初始化左边滚动条目格子数量
        OnInitLeftbtnGrid();
        // Recomputes every tab's badge from the cached data. The count from MainMenuCtrl is
        // forwarded only to the luckybox check.
        SetActivityUIViewRedDot(UISingleton<MainMenuCtrl>.Instance.m_reddotcount);
        // Passes the 0 or 1 computed by SetLuckyboxPreferential from the chest cost table.
        m_UIActivityView.SetLuckyboxPreferential(SetLuckyboxPreferential());
    }

    /// <summary>
    /// 显示对应的活动界面子节点预制体
    /// </summary>
    private void OnSwitch() {
        // Each case loads its prefab from Resources only when the view has no panel yet. It mounts
        // the panel under the view's result node and keeps the component on the view, so later
        // visits reuse that instance and only rerun its Init. The cases read m_UIActivityView
        // before any null check, so GetUIWindowViewBase must have stored it.
        switch (m_Activitytype) {
            case Activitytype.luckybox:
                if (m_UIActivityView.m_ActiluckyboxItem == null) {
                    GameObject go = Instantiate(Resources.Load("UI/Item/ActiluckyboxItem")) as GameObject;
                    go.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActiluckyboxItem = go.GetComponent<ActiluckyboxItem>();
                }
                // The luckybox panel gets its data from SetUser_chest_info, which runs whenever
                // chest info is set and the panel exists.
                OnLuckybox();
                break;
            case Activitytype.growupgood:
                if (m_UIActivityView.m_ActigrowupgoodItem == null) {
                    GameObject go1 = Instantiate(Resources.Load("UI/Item/ActigrowupgoodItem")) as GameObject;
                    go1.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActigrowupgoodItem = go1.GetComponent<ActigrowupgoodItem>();
                }
                // Passes in the stored level, which OnGrowupgoodInit writes back to the same
                // field.
                OnGrowupgoodInit(level);
                break;
            case Activitytype.paintredeggshell:
                if (m_UIActivityView.m_ActipaintedeggshellItem == null) {
                    GameObject go1 = Instantiate(Resources.Load("UI/Item/ActipaintredeggshellItem")) as GameObject;
                    go1.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActipaintedeggshellItem = go1.GetComponent<ActipaintedeggshellItem>();
                }
                OnPaintedeggshellInit();
                break;
            case Activitytype.firstrecharge:
                if (m_UIActivityView.m_ActifirstrechargeItem == null) {
                    GameObject go1 = Instantiate(Resources.Load("UI/Item/ActifirstrechargeItem")) as GameObject;
                    go1.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActifirstrechargeItem = go1.GetComponent<ActifirstrechargeItem>();
                }
                OnFirstrechargeInit();
                break;
            case Activitytype.unitaryrecharge:
                if (m_UIActivityView.m_ActiunitaryrechargeItem == null) {
                    GameObject go1 = Instantiate(Resources.Load("UI/Item/ActiunitaryrechargeItem")) as GameObject;
                    go1.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActiunitaryrechargeItem = go1.GetComponent<ActiunitaryrechargeItem>();
                }
                OnUnitaryrechargeInit();
                break;
            case Activitytype.giftsexchange:
                // This panel is kept on the view as a plain GameObject and no Init call follows,
                // so it shows only what its prefab sets up.
                if (m_UIActivityView.ActigiftsexchangeItem == null) {
                    m_UIActivityView.ActigiftsexchangeItem =Instantiate(Resources.Load("UI/Item/ActigiftsexchangeItem")) as GameObject;
                    m_UIActivityView.ActigiftsexchangeItem.transform.SetMountPoint(m_UIActivityView.result);
                }
                break;
            case Activitytype.growthfund:
                if (m_UIActivityView.m_ActigrowthfundItem == null) {
                    GameObject go1 = Instantiate(Resources.Load("UI/Item/ActigrowthfundItem")) as GameObject;
                    go1.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActigrowthfundItem = go1.GetComponent<ActigrowthfundItem>();
                }
                OnGrowfoundInit();
                break;
            case Activitytype.unitarygifts:
                if (m_UIActivityView.m_ActiunitarygiftsItem == null) {
                    GameObject go1 = Instantiate(Resources.Load("UI/Item/ActiunitarygiftsItem")) as GameObject;
                    go1.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActiunitarygiftsItem = go1.GetComponent<ActiunitarygiftsItem>();
                }
                OnUnitarygiftsInit();
                break;
            case Activitytype.totalrecharge:
                if (m_UIActivityView.m_ActiTotalrechargeItem == null) {
                    GameObject go1 = Instantiate(Resources.Load("UI/Item/ActiTotalrechargeItem")) as GameObject;
                    go1.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActiTotalrechargeItem = go1.GetComponent<ActiTotalrechargeItem>();
                }
                OnTotalrechargeInit();
                break;
            case Activitytype.dailyfirstrecharge:
                if (m_UIActivityView.m_ActidailyfirstrechargeItem == null) {
                    GameObject go1 = Instantiate(Resources.Load("UI/Item/ActidailyfirstrechargeItem")) as GameObject;
                    go1.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActidailyfirstrechargeItem = go1.GetComponent<ActidailyfirstrechargeItem>();
                }
                OnDailyfirstRechargeInit();
                break;
            case Activitytype.doubleGoldContest:
                if (m_UIActivityView.m_ActiDoubleGoldContestItem == null) {
                    GameObject go1 = Instantiate(Resources.Load("UI/Item/ActiDoubleGoldContestItem")) as GameObject;
                    go1.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActiDoubleGoldContestItem = go1.GetComponent<ActiDoubleGoldContestItem>();
                }
                OnDoubleGoldContestInit();
                break;
            case Activitytype.shopDiscount:
                if (m_UIActivityView.m_ActiShopDiscountItem == null) {
                    GameObject go1 = Instantiate(Resources.Load("UI/Item/ActiShopDiscountItem")) as GameObject;
                    go1.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActiShopDiscountItem = go1.GetComponent<ActiShopDiscountItem>();
                }
                OnShopDiscountInit();
                break;
            case Activitytype.limitExchange:
                if (m_UIActivityView.m_ActiLimitExchangeItem == null) {
                    GameObject go1 = Instantiate(Resources.Load("UI/Item/ActiLimitExchangeItem")) as GameObject;
                    go1.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActiLimitExchangeItem = go1.GetComponent<ActiLimitExchangeItem>();
                }
                OnLimitExchangeInit();
                break;
            case Activitytype.frenziedBattle:
                if (m_UIActivityView.m_ActiFrenziedBattleItem == null) {
                    GameObject go1 = Instantiate(Resources.Load("UI/Item/ActiFrenziedBattleItem")) as GameObject;
                    go1.transform.SetMountPoint(m_UIActivityView.result);
                    m_UIActivityView.m_ActiFrenziedBattleItem = go1.GetComponent<ActiFrenziedBattleItem>();
                }
                OnFrenziedBattleInit();
                break;
        }
        // Marks the current tab's button as selected. This also runs when the type matched no
        // case.
        if (m_UIActivityView != null) {
            m_UIActivityView.SetBtnStartingState(m_Activitytype);
        }
    }

    /// <summary>
    /// Does nothing while the window is closed.
    /// </summary>
    public void SetActiveTitle(string name) {
        if (m_UIActivityView != null) {
            m_UIActivityView.SetActiveTitle(name);
        }
    }

    /// <summary>
    /// Only stores the value. It reaches the view when OnInitLeftbtnGrid runs, which
    /// GetUIWindowViewBase does on every open.
    /// </summary>
    public void OnFreshLeftbtnGrid(int act) {
        m_activity = act;
    }

    public void OnInitLeftbtnGrid() {
        // Without a window, the stored value waits for the next open.
        if (null == m_UIActivityView) {
            return;
        }
        m_UIActivityView.OnFreshLeftbtnGrid(m_activity);
    }
    //设置任性礼包
    public void Set1yuan_info(s2c_1yuan_info _s2c_1yuan_info) {
        // Caches first, so OnUnitaryrechargeInit can replay the message if the window or panel is
        // missing now. Each Set* method below follows the same pattern.
        m_s2c_1yuan_info = _s2c_1yuan_info;
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActiunitaryrechargeItem == null) {
            return;
        }
        m_UIActivityView.m_ActiunitaryrechargeItem.Sets2c_1yuan_info(_s2c_1yuan_info);
        // Refreshes the badge only when the panel exists; otherwise the badge waits for the next
        // SetActivityUIViewRedDot call.
        SetUnitaryrechargeRedDot();
    }
    //设置龙蛋个数
    public void Setcharge_egg(s2c_charge_egg _s2c_charge_egg) {
        m_s2c_charge_egg = _s2c_charge_egg;
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActipaintedeggshellItem == null) {
            return;
        }
        // Passes only the count; the whole message stays cached for SetPaintedeggshellRedDot.
        m_UIActivityView.m_ActipaintedeggshellItem.SetChargeEggNum(_s2c_charge_egg.chargeEggNum);
        SetPaintedeggshellRedDot();
    }
    //设置首充信息
    public void Setfirst_charge(s2c_first_charge _s2c_first_charge) {
        m_s2c_first_charge = _s2c_first_charge;
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActifirstrechargeItem == null) {
            return;
        }
        // Pushes only the state and refreshes no badge, unlike OnFirstrechargeInit, which also
        // records the tab as seen.
        m_UIActivityView.m_ActifirstrechargeItem.SetState(_s2c_first_charge.state);
    }
    //设置充值信息
    public void SetUser_charge_rmb(s2c_user_charge_rmb _user_charge_rmb) {
        m_s2c_user_charge_rmb = _user_charge_rmb;
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActisinglerechargeItem == null) {
            return;
        }
        m_UIActivityView.m_ActisinglerechargeItem.SetRMB(_user_charge_rmb.rmb);
    }
    //设置宝箱
    public void SetUser_chest_info(s2c_chest_info _s2c_chest_info) {
        m_s2c_chest_info = _s2c_chest_info;
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActiluckyboxItem == null) {
            return;
        }
        // Passes the cached field, which now equals the argument; GetRedRot reads the same cache.
        m_UIActivityView.m_ActiluckyboxItem.Init(m_s2c_chest_info);
    }
    //设置成长基金
    public void SetUser_grow_found(s2c_grow_found _s2c_grow_found) {
        m_s2c_grow_found = _s2c_grow_found;
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActigrowthfundItem == null) {
            return;
        }
        m_UIActivityView.m_ActigrowthfundItem.Init(_s2c_grow_found);
        // Recomputes the badge from the message just cached.
        SetGrowthfundRedDot();
    }
    //设置1元礼包
    public void SetUser_Unitarygifts(s2c_1yuan_charge _s2c_1yuan_charge) {
        m_s2c_1yuan_charge = _s2c_1yuan_charge;
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActiunitarygiftsItem == null) {
            return;
        }
        m_UIActivityView.m_ActiunitarygiftsItem.Init(_s2c_1yuan_charge);
        // The badge depends on the charged value of this message; see GetUnitarygiftsRedDot.
        SetUnitarygiftsRedDot();
    }
    //设置累计充值
    public void SetUser_daily_charge(s2c_daily_charge _s2c_daily_charge) {
        m_s2c_daily_charge = _s2c_daily_charge;
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActiTotalrechargeItem == null) {
            return;
        }
        m_UIActivityView.m_ActiTotalrechargeItem.Init(_s2c_daily_charge);
        // The badge depends on this message's rmb and state bits; see GetTotalrechargeRedDot.
        SetTotalrechargeRedDot();
    }
    //设置每日首充
    public void SetUser_daily_first_charge(s2c_daily_first_charge _s2c_daily_first_charge) {
        m_s2c_daily_first_charge = _s2c_daily_first_charge;
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActidailyfirstrechargeItem == null) {
            return;
        }
        m_UIActivityView.m_ActidailyfirstrechargeItem.Init(_s2c_daily_first_charge);
        // The badge shows when this message's state is 1.
        SetDailyfirstrechargeRedDot();
    }
    #region 界面OnClick监听事件
    private void OnLuckybox(object[] p) {
        // Ignores the click while the current tab has the underlying enum value 0. Otherwise it
        // also sends a new chest request before switching, which the other handlers do not do.
        if (m_Activitytype == 0) {
            return;
        }
        SetActivitytype(Activitytype.luckybox);
        NetRequest.Send_get_chest();
        OnSwitch();
    }


    /// <summary>
    /// Each handler below sets its tab and lets OnSwitch build or refresh that panel; the event
    /// arguments are not read.
    /// </summary>
    private void OnUnitaryrecharge(object[] p) {
        SetActivitytype(Activitytype.unitaryrecharge);
        OnSwitch();
    }



    private void OnPaintredeggshell(object[] p) {
        SetActivitytype(Activitytype.paintredeggshell);
        OnSwitch();
    }

    private void OnFirstrecharge(object[] p) {
        SetActivitytype(Activitytype.firstrecharge);
        OnSwitch();
    }

    private void OnGrowupgood(object[] p) {
        SetActivitytype(Activitytype.growupgood);
        OnSwitch();
    }

    private void OnGrowthfund(object[] p) {
        SetActivitytype(Activitytype.growthfund);
        OnSwitch();
    }
    private void OnUnitarygifts(object[] p) {
        SetActivitytype(Activitytype.unitarygifts);
        OnSwitch();
    }
    private void OnTotalrecharge(object[] p) {
        SetActivitytype(Activitytype.totalrecharge);
        OnSwitch();
    }

    private void OnGiftsexchange(object[] p) {

        SetActivitytype(Activitytype.giftsexchange);
        OnSwitch();
       
    }
    private  void OnDailyfirstrecharge(object[] p)
    {
        SetActivitytype(Activitytype.dailyfirstrecharge);
        OnSwitch();
    }
    private void OnDoubleGoldContest(object[] p) {
        SetActivitytype(Activitytype.doubleGoldContest);
        OnSwitch();
    }
    private void OnShopDiscount(object[] p) {
        SetActivitytype(Activitytype.shopDiscount);
        OnSwitch();
    }
    private void OnFrenziedBattle(object[] p) {
        SetActivitytype(Activitytype.frenziedBattle);
        OnSwitch();
    }
    private void OnLimitExchange(object[] p) {
        SetActivitytype(Activitytype.limitExchange);
        OnSwitch();
    }
    #endregion
    /// <summary>
    /// Only checks for the window; the luckybox panel is filled by SetUser_chest_info.
    /// </summary>
    public void OnLuckybox() {
        if (m_UIActivityView == null) {
            return;
        }
    }

    public void OnGrowupgoodInit(int _level) {
        // Stores the level even when the window or panel is absent, so the next OnSwitch to this
        // tab uses it.
        level = _level;
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActigrowupgoodItem == null) {
            return;
        }
        m_UIActivityView.m_ActigrowupgoodItem.Init(level);
    }

    public void OnFirstrechargeInit() {
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActifirstrechargeItem == null) {
            return;
        }
        // Reads state from the cached message, so Setfirst_charge must have run first. Afterwards
        // the PlayerPrefs helper records the tab as seen.
        m_UIActivityView.m_ActifirstrechargeItem.Init(m_s2c_first_charge.state);
        OnPlayerPrefFirstrecharge();
    }

    public void OnPaintedeggshellInit() {
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActipaintedeggshellItem == null) {
            return;
        }
        // Reads chargeEggNum from the cached message, so Setcharge_egg must have run first.
        m_UIActivityView.m_ActipaintedeggshellItem.Init(m_s2c_charge_egg.chargeEggNum);
    }

    public void OnUnitaryrechargeInit() {
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActiunitaryrechargeItem == null) {
            return;
        }
        // The On*Init methods from here on pass their cached message as it stands, which is null
        // if the matching Set* method has not run yet.
        m_UIActivityView.m_ActiunitaryrechargeItem.Init(m_s2c_1yuan_info);
    }

    public void OnGrowfoundInit() {
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActigrowthfundItem == null) {
            return;
        }
        m_UIActivityView.m_ActigrowthfundItem.Init(m_s2c_grow_found);
    }

    public void OnUnitarygiftsInit() {
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActiunitarygiftsItem == null) {
            return;
        }
        m_UIActivityView.m_ActiunitarygiftsItem.Init(m_s2c_1yuan_charge);
    }
    public void OnTotalrechargeInit() {
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActiTotalrechargeItem == null) {
            return;
        }
        m_UIActivityView.m_ActiTotalrechargeItem.Init(m_s2c_daily_charge);
    }
    public void OnDailyfirstRechargeInit()
    {
        if (m_UIActivityView == null)
        {
            return;
        }
        if (m_UIActivityView.m_ActidailyfirstrechargeItem == null)
        {
            return;
        }
        m_UIActivityView.m_ActidailyfirstrechargeItem.Init(m_s2c_daily_first_charge);
    }
    public void OnDoubleGoldContestInit() {
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActiDoubleGoldContestItem == null) {
            return;
        }
        // The four dated activity panels take no data. After their Init, the PlayerPrefs helper
        // records the tab as seen and refreshes its dot.
        m_UIActivityView.m_ActiDoubleGoldContestItem.Init();
        OnPlayerPrefDoubleGoldContest();
    }
    public void OnShopDiscountInit() {
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActiShopDiscountItem == null) {
            return;
        }
        m_UIActivityView.m_ActiShopDiscountItem.Init();
        OnPlayerPrefShopDiscount();
    }
    public void OnLimitExchangeInit() {
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActiLimitExchangeItem == null) {
            return;
        }
        m_UIActivityView.m_ActiLimitExchangeItem.Init();
        OnPlayerPrefLimitExchange();
    }
    public void OnFrenziedBattleInit() {
        if (m_UIActivityView == null) {
            return;
        }
        if (m_UIActivityView.m_ActiFrenziedBattleItem == null) {
            return;
        }
        m_UIActivityView.m_ActiFrenziedBattleItem.Init();
        OnPlayerPrefFrenziedBattle();
    }



    public bool SetActivityUIViewRedDot(int reddotcount) {
        // Runs every tab check for its effect on the view. A check that returns true is run a
        // second time and that result is stored. So anyDot becomes true once any check reports
        // true, and a later check that reports false leaves it unchanged. Example: if only the
        // growth fund check is true, the result is true.
        bool anyDot = false;
        if (SetActivityBtnRedDot()) {
            anyDot = SetActivityBtnRedDot();
        }
        if (SetPaintedeggshellRedDot()) {
            anyDot = SetPaintedeggshellRedDot();
        }
        if (SetUnitaryrechargeRedDot()) {
            anyDot = SetUnitaryrechargeRedDot();
        }
        if (SetFirstrechargeRedDot()) {
            anyDot = SetFirstrechargeRedDot();
        }
        if (SetLukyBoxBtnRedDot(reddotcount)) {
            anyDot = SetLukyBoxBtnRedDot(reddotcount);
        }
        if (SetGrowthfundRedDot()) {
            anyDot = SetGrowthfundRedDot();
        }
        if (SetUnitarygiftsRedDot()) {
            anyDot = SetUnitarygiftsRedDot();
        }
        if (SetTotalrechargeRedDot()) {
            anyDot = SetTotalrechargeRedDot();
        }
        if (SetDailyfirstrechargeRedDot()) {
            anyDot = SetDailyfirstrechargeRedDot();
        }
        if (SetDoubleGoldContestRedDot()) {
            anyDot = SetDoubleGoldContestRedDot();
        }
        if (SetShopDiscountRedDot()) {
            anyDot = SetShopDiscountRedDot();
        }
        if (SetLimitExchangeRedDot()) {
            anyDot = SetLimitExchangeRedDot();
        }
        if (SetFrenziedBattleRedDot()) {
            anyDot = SetFrenziedBattleRedDot();
        }
        return anyDot;
    }

    /// <summary>
    /// Does nothing while the window is closed; the same holds for SetGrowupgoodRedDot below.
    /// </summary>
    public void Setluckyboxreddot(bool b) {
        if (m_UIActivityView == null) {
            return;
        }
        m_UIActivityView.Setluckyboxreddot(b);
    }

    public void SetGrowupgoodRedDot(bool b) {
        if (m_UIActivityView == null) {
            return;
        }
        m_UIActivityView.SetGrowupgoodRedDot(b);
    }

    public bool SetLukyBoxBtnRedDot(int reddotcount) {
        // Shows the luckybox dot exactly when GetRedRot is true, and returns the same value.
        if (GetRedRot()) {
            Setluckyboxreddot(true);
            return true;
        }
        Setluckyboxreddot(false);
        return false;
    }

    public bool GetRedRot() {
        // Returns false when no chest info is cached. Otherwise it returns true when both chests
        // are inactive, or when an active chest has leftsec of 0 or less. Example: fittingChest
        // isactive 1 with leftsec 0 gives true; both chests active with leftsec 30 and 5 gives
        // false.
        if (m_s2c_chest_info == null) {
            return false;
        }
        if (m_s2c_chest_info.fittingChest.isactive == 0 &&
            m_s2c_chest_info.componentChest.isactive == 0) {
            return true;
        }
        if (m_s2c_chest_info.componentChest.isactive == 1 &&
            m_s2c_chest_info.componentChest.leftsec <= 0) {
            return true;
        }
        if (m_s2c_chest_info.fittingChest.isactive == 1 &&
            m_s2c_chest_info.fittingChest.leftsec <= 0) {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 设置成长好礼按钮红点
    /// </summary>
    public bool SetActivityBtnRedDot() {
        // Tests only bit 2048 of the shared GlobalFunc._redState word; the other bits are ignored
        // here.
        if ((GlobalFunc._redState & 2048) != 0) {
            SetGrowupgoodRedDot(true);
            return true;
        }
        SetGrowupgoodRedDot(false);
        return false;
    }

    /// <summary>
    /// 设置彩蛋界面按钮红点Set the paintedeggshell red point.
    /// </summary>
    public bool SetPaintedeggshellRedDot() {
        // Any positive egg count shows the dot; a count of 0 hides it.
        if (m_s2c_charge_egg.chargeEggNum > 0) {
            if (m_UIActivityView != null) {
                m_UIActivityView.SetPaintredeggshelldot(true);
            }
            return true;
        }
        if (m_UIActivityView != null) {
            m_UIActivityView.SetPaintredeggshelldot(false);
        }
        return false;
    }

    //任性礼包
    public bool SetUnitaryrechargeRedDot() {
        // With no cached message, the dot is hidden.
        if (m_s2c_1yuan_info == null) {
            if (m_UIActivityView != null) {
                m_UIActivityView.SetUnitaryrechargedot(false);
            }
            return false;
        }
        // The table is looked up with awardIndex + 1, so awardIndex 0 reads row 1. A missing row
        // hides the dot.
        OneYuanPackData data = SingletonTable<OneYuanPackDataManager>.Instance.GetItem(m_s2c_1yuan_info.awardIndex + 1);
        if (data == null) {
            if (m_UIActivityView != null) {
                m_UIActivityView.SetUnitaryrechargedot(false);
            }
            return false;
        }
        // Example: chargeRmb 30 against a row need of 30 shows the dot; 29 hides it.
        if (m_s2c_1yuan_info.chargeRmb >= data.need) {
            if (m_UIActivityView != null) {
                m_UIActivityView.SetUnitaryrechargedot(true);
            }
            return true;
        }
        if (m_UIActivityView != null) {
            m_UIActivityView.SetUnitaryrechargedot(false);
        }
        return false;
    }
    //首充礼包
    public bool SetFirstrechargeRedDot() {
        // The dot shows while the PlayerPrefs value is 0, which includes an absent key.
        // OnPlayerPrefFirstrecharge sets it to 1 the first time the panel is set up, so the dot
        // stays off after that.
        if (GetFirstrechargeRedDot() == 0) {
            if (m_UIActivityView != null) {
                m_UIActivityView.SetFirstrechargedot(true);
            }
            return true;
        }
        if (m_UIActivityView != null) {
            m_UIActivityView.SetFirstrechargedot(false);
        }
        return false;
    }
    /// <summary>
    /// 限时兑换
    /// </summary>
    /// <returns></returns>
    public bool SetLimitExchangeRedDot() {

        // A closed activity returns false without updating the view's dot, so the dot keeps
        // whatever state it was last given. The shop discount, double gold and frenzied battle
        // checks behave the same way.
        if (!bLimitExchange) {
            return false;
        }
        // As with first recharge, the dot shows until the tab's key is set to 1 by
        // OnPlayerPrefLimitExchange.
        if (GetLimitExchangeRedDot() == 0) {
            if (m_UIActivityView != null) {
                m_UIActivityView.SetLimitExchangedot(true);
            }
            return true;
        }
        if (m_UIActivityView != null) {
            m_UIActivityView.SetLimitExchangedot(false);
        }
        return false;
    }
    /// <summary>
    /// 疯狂对战
    /// </summary>
    /// <returns></returns>
    public bool SetFrenziedBattleRedDot() {
        if (!bFrenziedBattle) {
            return false;
        }
        if (GetFrenziedBattleRedDot() == 0) {
            if (m_UIActivityView != null) {
                m_UIActivityView.SetFrenziedBattledot(true);
            }
            return true;
        }
        if (m_UIActivityView != null) {
            m_UIActivityView.SetFrenziedBattledot(false);
        }
        return false;
    }
    /// <summary>
    /// 双倍金币竞赛
    /// </summary>
    /// <returns></returns>
    public bool SetDoubleGoldContestRedDot() {
        if (!bDoubleGoldContest) {
            return false;
        }
        if (GetDoubleGoldContestRedDot() == 0) {
            if (m_UIActivityView != null) {
                m_UIActivityView.SetDoubleGoldContestdot(true);
            }
            return true;
        }
        if (m_UIActivityView != null) {
            m_UIActivityView.SetDoubleGoldContestdot(false);
        }
        return false;
    }
    /// <summary>
    /// 商店折扣
    /// </summary>
    /// <returns></returns>
    public bool SetShopDiscountRedDot() {
        if (!bShopDiscount) {
            return false;
        }
        if (GetShopDiscountRedDot() == 0) {
            if (m_UIActivityView != null) {
                m_UIActivityView.SetShopDiscountdot(true);
            }
            return true;
        }
        if (m_UIActivityView != null) {
            m_UIActivityView.SetShopDiscountdot(false);
        }
        return false;
    }
    //成长基金
    public bool SetGrowthfundRedDot() {
        // Passes the cached message to GetGrowthfundRedDot, which reads its fields directly.
        if (GetGrowthfundRedDot(m_s2c_grow_found)) {
            if (m_UIActivityView != null) {
                m_UIActivityView.SetGrowthfunddot(true);
            }
            return true;
        }
        if (m_UIActivityView != null) {
            m_UIActivityView.SetGrowthfunddot(false);
        }
        return false;
    }
    //1元礼包
    public bool SetUnitarygiftsRedDot() {
        // True only when the cached charged value is 1; see GetUnitarygiftsRedDot.
        if (GetUnitarygiftsRedDot(m_s2c_1yuan_charge)) {
            if (m_UIActivityView != null) {
                m_UIActivityView.Setunitarygiftsdot(true);
            }
            return true;
        }
        if (m_UIActivityView != null) {
            m_UIActivityView.Setunitarygiftsdot(false);
        }
        return false;
    }
    //每日首充
    public bool SetDailyfirstrechargeRedDot()
    {
        if(GetDailyfirstRedDot(m_s2c_daily_first_charge))
        {
            if (m_UIActivityView != null)
            {
                m_UIActivityView.Setdailyfirstdot(true);
            }
            return true;
        }
        if (m_UIActivityView != null)
        {
            m_UIActivityView.Setdailyfirstdot(false);
        }
        return false;
    }
    public bool SetCloseUnitarygifts() {
        // No cache gives false. Otherwise it is true when charged is 2 or more, while the red dot
        // for the same message needs charged to be exactly 1.
        if (m_s2c_1yuan_charge == null) {
            return false;
        }
        if (m_s2c_1yuan_charge.charged >= 2) {
            return true;
        }
        return false;
    }
    //累计充值
    public bool SetTotalrechargeRedDot() {
        // True when any table row is reached but not yet marked in state; see
        // GetTotalrechargeRedDot.
        if (GetTotalrechargeRedDot(m_s2c_daily_charge)) {
            if (m_UIActivityView != null) {
                m_UIActivityView.SetTotalrechargedot(true);
            }
            return true;
        }
        if (m_UIActivityView != null) {
            m_UIActivityView.SetTotalrechargedot(false);
        }
        return false;
    }



    //在关闭界面的回调里做移除监听操作
    public override void Dispose() {
        // Removes the fourteen subscriptions made in the constructor, matching each name with the
        // same handler.
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_luckyboxBtn", OnLuckybox);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_growupgoodBtn", OnGrowupgood);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_firstrechargeBtn", OnFirstrecharge);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_paintredeggshellBtn", OnPaintredeggshell);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_unitaryrechargeBtn", OnUnitaryrecharge);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_giftsexchangeBtn", OnGiftsexchange);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_growthfundBtn", OnGrowthfund);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_totalrechargeBtn", OnTotalrecharge);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_dailyfirstrechargeBtn", OnDailyfirstrecharge);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_doubleGoldContestBtn",OnDoubleGoldContest);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_shopDiscountBtn",OnShopDiscount);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_LimitExchangeBtn",OnLimitExchange);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_FrenziedBattleBtn",OnFrenziedBattle);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIActivityView_unitarygiftsBtn", OnUnitarygifts);
    }

    public void OnPlayerPrefFirstrecharge() {
        // PlayerPrefs.GetInt returns 0 for a missing key, so only the first setup of the panel
        // writes 1 and recomputes the dot; later calls change nothing. The other OnPlayerPref
        // methods follow this pattern, each with its own key.
        if (PlayerPrefs.GetInt("Prefs_FirstrechargeRedDot") == 0) {
            PlayerPrefs.SetInt("Prefs_FirstrechargeRedDot", 1);
            SetFirstrechargeRedDot();
        }
    }

    public int GetFirstrechargeRedDot() {
        // Returns 0 when the key was never written. A 0 means not yet seen and shows the dot; each
        // Get*RedDot below reads its own key the same way.
        if (PlayerPrefs.HasKey("Prefs_FirstrechargeRedDot")) {
            return PlayerPrefs.GetInt("Prefs_FirstrechargeRedDot");
        }
        return 0;
    }

    public void OnPlayerPrefLimitExchange() {
        if (PlayerPrefs.GetInt("Prefs_LimitExchangeRedDot") == 0) {
            PlayerPrefs.SetInt("Prefs_LimitExchangeRedDot", 1);
            // Recomputes the dot right after writing 1, but SetLimitExchangeRedDot still returns
            // early when bLimitExchange is false.
            SetLimitExchangeRedDot();
        }
    }

    public int GetLimitExchangeRedDot() {
        if (PlayerPrefs.HasKey("Prefs_LimitExchangeRedDot")) {
            return PlayerPrefs.GetInt("Prefs_LimitExchangeRedDot");
        }
        return 0;
    }

    public void OnPlayerPrefFrenziedBattle() {
        if (PlayerPrefs.GetInt("Prefs_FrenziedBattleRedDot") == 0) {
            PlayerPrefs.SetInt("Prefs_FrenziedBattleRedDot", 1);
            SetFrenziedBattleRedDot();
        }
    }

    public int GetFrenziedBattleRedDot() {
        if (PlayerPrefs.HasKey("Prefs_FrenziedBattleRedDot")) {
            return PlayerPrefs.GetInt("Prefs_FrenziedBattleRedDot");
        }
        return 0;
    }

    public void OnPlayerPrefDoubleGoldContest() {
        if (PlayerPrefs.GetInt("Prefs_DoubleGoldContestRedDot") == 0) {
            PlayerPrefs.SetInt("Prefs_DoubleGoldContestRedDot", 1);
            SetDoubleGoldContestRedDot();
        }
    }

    public int GetDoubleGoldContestRedDot() {
        if (PlayerPrefs.HasKey("Prefs_DoubleGoldContestRedDot")) {
            return PlayerPrefs.GetInt("Prefs_DoubleGoldContestRedDot");
        }
        return 0;
    }

    public void OnPlayerPrefShopDiscount() {
        if (PlayerPrefs.GetInt("Prefs_ShopDiscountRedDot") == 0) {
            PlayerPrefs.SetInt("Prefs_ShopDiscountRedDot", 1);
            SetShopDiscountRedDot();
        }
    }

    public int GetShopDiscountRedDot() {
        if (PlayerPrefs.HasKey("Prefs_ShopDiscountRedDot")) {
            return PlayerPrefs.GetInt("Prefs_ShopDiscountRedDot");
        }
        return 0;
    }

    //成长基金
    public bool GetGrowthfundRedDot(s2c_grow_found _s2c_grow_found) {
        // The table is loaded before the purchase check, and areadlybuy 0 gives false. For each
        // row at or below the player's level, levels 5, 10, 15, 20, 25, 30 and 35 map to bits 1,
        // 2, 4, 8, 16, 32 and 64 of foundstate, and a clear bit sets the result. Example: player
        // level 12 and foundstate 1 means row 5's bit is set but row 10's bit 2 is clear, so the
        // result is true.
        Growfound[] allGrowfound = SingletonTable<GrowfoundManager>.Instance.GetAllItem();
        bool hasUnclaimedReward = false;
        if (_s2c_grow_found.areadlybuy == 0) {
            return false;
        }
        for (int i = 0; i < allGrowfound.Length; i++) {
            Growfound SpcGrowfound=allGrowfound[i];
            if (SpcGrowfound==null)
                continue;
            // Rows above the player's level are skipped. Rows at levels other than the seven
            // listed never change the result.
            if (CoreGame.Instance.ClientPlayerInstance.level >= SpcGrowfound.level) {
                if (SpcGrowfound.level == 5 && ((_s2c_grow_found.foundstate & 1) == 0)) {
                    hasUnclaimedReward = true;
                }
                if (SpcGrowfound.level == 10 && ((_s2c_grow_found.foundstate & 2) == 0)) {
                    hasUnclaimedReward = true;
                }
                if (SpcGrowfound.level == 15 && ((_s2c_grow_found.foundstate & 4) == 0)) {
                    hasUnclaimedReward = true;
                }
                if (SpcGrowfound.level == 20 && ((_s2c_grow_found.foundstate & 8) == 0)) {
                    hasUnclaimedReward = true;
                }
                if (SpcGrowfound.level == 25 && ((_s2c_grow_found.foundstate & 16) == 0)) {
                    hasUnclaimedReward = true;
                }
                if (SpcGrowfound.level == 30 && ((_s2c_grow_found.foundstate & 32) == 0)) {
                    hasUnclaimedReward = true;
                }
                if (SpcGrowfound.level == 35 && ((_s2c_grow_found.foundstate & 64) == 0)) {
                    hasUnclaimedReward = true;
                }
            }
        }
        return hasUnclaimedReward;
    }

    //超值礼包
    public bool GetUnitarygiftsRedDot(s2c_1yuan_charge _s2c_1yuan_charge) {
        if (_s2c_1yuan_charge == null) {
            return false;
        }
        // Only charged equal to 1 shows the dot; 0 or 2 show nothing.
        if (_s2c_1yuan_charge.charged == 1) {
            return true;
        }
        return false;
    }

    //每日首充
    public bool GetDailyfirstRedDot(s2c_daily_first_charge _s2c_daily_first_charge)
    {
        if (_s2c_daily_first_charge ==null)
        {
            return false;
        }
        // Only state 1 shows the dot; any other state or no cached message hides it.
        if (_s2c_daily_first_charge.state == 1)
        {
            return true;
        }
        return false;
    }
    //累计充值
    public bool GetTotalrechargeRedDot(s2c_daily_charge _s2c_daily_charge) {
        if (_s2c_daily_charge == null) {
            return false;
        }
        // Returns true at the first row whose need the cached rmb reaches and whose bit 1 << id in
        // state is clear. Example: rmb 50 and a row with id 2 and need 30: with state 3, bit 4 is
        // clear, so true; with state 7, that row is passed over.
        Dailycharge[] allDailycharge = SingletonTable<DailychargeManager>.Instance.GetAllItem();
        foreach (Dailycharge SpcDailycharge in allDailycharge) {
            if (SpcDailycharge == null)
                continue;
            if (_s2c_daily_charge.rmb >= SpcDailycharge.need && (_s2c_daily_charge.state & (1 << SpcDailycharge.id)) == 0) {
                return true;
            }
        }
        return false;
    }
    public void OnBeforeOnBack() {
        // Resets the tab, so the next OpenView starts on luckybox.
        SetActivitytype(Activitytype.luckybox);
    }

    public void SetSystemGuideBtn(GameObject componetActiveBtn) {
        // Writes to the view without a null check, so call this and SetSystemGuideopenBtn only
        // while the window is open.
        m_UIActivityView.guidecomponetActiveBtn = componetActiveBtn;
    }

    public void SetSystemGuideopenBtn(GameObject componetActiveBtn) {
        m_UIActivityView.guidecomponetopenBtn = componetActiveBtn;
    }
    public int SetLuckyboxPreferential() {
        // Reads ChestCost rows 1 and 6. It returns 1 if row 1's discount equals 100 or row 6's
        // discount differs from 100; a missing row satisfies neither test. Example: row 1 discount
        // 80 and row 6 discount 100 gives 0.
        ChestCost ChestCost_1yuan = SingletonTable<ChestCostManager>.Instance.GetItem(1);
        ChestCost ChestCost_12yuan = SingletonTable<ChestCostManager>.Instance.GetItem(6);

        int state = 0;
        if (ChestCost_1yuan != null && ChestCost_1yuan.discount == 100) {
            state = 1;
        }
        if (ChestCost_12yuan != null && ChestCost_12yuan.discount != 100) {
            state = 1;
        }
        return state;
    }

    //判断时间是否开启
    public bool bActiveOpen(int Id) {
        // Looks up the activity row by id; a missing row returns false and leaves the flags
        // unchanged.
        ActivityData ActivityData = SingletonTable<ActivityDataManager>.Instance.GetItem(Id);
        if (ActivityData == null) {
            return false;
        }
        // ParseExact needs begin and end in exactly the yyyy-MM-dd form and throws FormatException
        // otherwise. The comparison against the current time is left to GlobalFunc.bActiveOpen.
        DateTime begin_ = DateTime.ParseExact(ActivityData.begin, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        DateTime end_ = DateTime.ParseExact(ActivityData.end, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        bool open_ = GlobalFunc.bActiveOpen(begin_, end_);
        // Ids 12, 13 and 14 also store the result in the shop discount, limit exchange and
        // frenzied battle flags that the red-dot checks read; other ids only return it.
        if (Id == 12) {
            bShopDiscount = open_;
        } else if (Id == 13) {
            bLimitExchange = open_;
        } else if (Id == 14) {
            bFrenziedBattle = open_;
        }

        if (open_) {
            return true;
        }
        return false;
    }
    public bool bDoubleGoldActiveOpen() {
        // Uses GlobalFunc's overload with no arguments instead of a table row, and stores the
        // result for SetDoubleGoldContestRedDot.
        bool open_ = GlobalFunc.bActiveOpen();
        bDoubleGoldContest = open_;
        if (open_) {
            return true;
        }
        return false;
    }
}
