/*
 * Shows the post-battle reward window in one of three layouts: a team ranking panel, a battle
 * reward panel with an animated experience bar, or a lucky-draw panel. Button clicks are forwarded
 * by name to UIDispatcher events, or for the OK button to BattleRewardCtrl, which also supplies
 * the experience reward amount. SetLevel fills the slider fields and sets bplay. OnUpdate then
 * moves the bar each frame until it reaches the player's current experience.
 */
using UnityEngine;
using System;

/// <summary>
/// 战后奖励
/// </summary>
public class UIBattleRewardView : UIWindowViewBase
{
    [SerializeField]
    private GameObject Reward;
    [SerializeField]
    private GameObject TeamRank; //队伍排名
    [SerializeField]
    private GameObject Btn_confirm;
    [SerializeField]
    private UILabel lb_rank;
    [SerializeField]
    private UILabel lb_BtnName;//确定按钮名字

    [SerializeField]
    private GameObject battle;   //战斗
    [SerializeField]
    private GameObject lucky;   //幸运抽奖
    [SerializeField]
    public GameObject Btn_luckexit; 
    [SerializeField]
    public GameObject Btn_exit;
    public GameObject SP_AwardItem;
    [SerializeField]
    private UILabel lb_lv;                           //玩家等级
    [SerializeField]
    private UILabel lb_value;                        //玩家经验值
    [SerializeField]
    private UISlider lv_slider;                      //经验进度
    [SerializeField]
    private UILabel lb_lvadd;                        //经验加成
    public UIGrid grid;

    [SerializeField]
    private GameObject luckyfinish;                 //结束
    //成绩判定
    [SerializeField]
    private GameObject one;                         //第一名
    [SerializeField]
    private GameObject two;                         //最后一名
    [SerializeField]
    private GameObject levelUp;
    [SerializeField]
    private GameObject _btnOk;
    [SerializeField]
    private GameObject weeklycard;                      //每周卡标识
    [SerializeField]
    private GameObject succes;
    [SerializeField]
    private GameObject fail;
    /// <summary>
    /// Slider state written by SetLevel and read by UpdateExpSlider: the experience needed for the
    /// current level, the player's current experience, and the experience before this reward.
    /// </summary>
    float slider_max;
    float slider_cur;
    float slider_start;
    /// <summary>
    /// True while the experience bar is still animating.
    /// </summary>
    bool bplay;

	protected override void OnStart()
	{
		UIEventListener.Get(_btnOk).onClick = OnClickOkBtn;
	}

	private void OnClickOkBtn(GameObject go)
	{
		UISingleton<BattleRewardCtrl>.Instance.OnClickOkBtn();
        ClientLog.Instance.LogError("xiaoxiaoxiaoxiaoxiaoxiaoxiao");
	}

    /// <summary>
    /// Buttons are matched by GameObject name, ignoring case, and checked in the order exit,
    /// confirm, lucky exit. The first match dispatches its event and stops, so two buttons sharing
    /// a name would always fire the earlier one.
    /// </summary>
    protected override void OnGetBtnClick(GameObject go)
    {
        //退出
        if (null != Btn_exit && go.name.Equals(Btn_exit.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIBattleRewardView_Btn_exit");
            return;
        }

        //确认
        if (null != Btn_confirm && go.name.Equals(Btn_confirm.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIBattleRewardView_Btn_confirm");
            return;
        }

        //幸运退出
        if (null != Btn_luckexit && go.name.Equals(Btn_luckexit.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIBattleRewardView_Btn_luckexit");
            return;
        }
    }

    protected override void OnOpen()
    {
        // Registers this view with the guidance manager each time the window opens, then refreshes
        // the weekly card marker.
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIBattleRewardView, this);
        SetWeeklycard();
    }

    #region 设置
    public void Setlb_BtnName(string str)
    {
        lb_BtnName.text = str;
    }

    /// <summary>
    /// The finish marker and both exit buttons are always shown or hidden together.
    /// </summary>
    public void Setluckyfinish(bool boo)
    {
        luckyfinish.SetActive(boo);
        Btn_luckexit.SetActive(boo);
        Btn_exit.SetActive(boo);
    }
    #endregion

    //初始化组队
    public void initTeam(int rank)
    {
        Reward.SetActive(false);
        TeamRank.SetActive(true);

        // Only rank 1 counts as first place. Any other value, including 0 or a negative rank,
        // shows the last-place and fail objects.
        if (rank == 1) //第一名
        {
            one.SetActive(true);
            two.SetActive(false);
        }
        else
        {
            one.SetActive(false);
            two.SetActive(true);
        }
        if (rank == 1) //第一名
        {
            succes.SetActive(true);
            fail.SetActive(false);
        }
        else
        {
            succes.SetActive(false);
            fail.SetActive(true);
        }
    }

    //初始化界面	幸运界面
    public void InitLuckyView()
    {
        // Shares the Reward root with initView and differs only in showing the lucky panel instead
        // of the battle panel.
        Reward.SetActive(true);
        battle.SetActive(false);
        lucky.SetActive(true);
        TeamRank.SetActive(false);
    }

    //初始化界面
    public void initView(ZalviTix.s2c_battlereward _cBattlereward) {
        //奖励图标和数字
        Reward.SetActive(true);
        battle.SetActive(true);
        lucky.SetActive(false);
        TeamRank.SetActive(false);

        SetLevel(_cBattlereward);
    }
    /// <summary>
    /// 设置玩家当前等级和经验值
    /// </summary>
    public void SetLevel(ZalviTix.s2c_battlereward _cBattlereward)
    {
        if (null == lb_lv)
        {
            return;
        }

        // The gained experience comes from the controller, not from the message argument, which
        // this method never reads.
        int iexp = UISingleton<BattleRewardCtrl>.Instance.GeteRewardNum(eRewardType.eRewardExp);     //返回指定类型的奖励数字    
        lb_lvadd.text = "经验增加" + iexp; 
        lb_lv.text = CoreGame.Instance.ClientPlayerInstance.level.ToString();  //玩家等级

        if (null == lb_value || null == lv_slider)
        {
            return;
        }

        UserLevelData pLevel = SingletonTable<UserLevelConfigManager>.Instance.GetItem(CoreGame.Instance.ClientPlayerInstance.level);
        if (null != pLevel)
        {
            //设置最大值
            slider_max = pLevel.exp;
            //设置主角当前的的经验，有可能会跨级
            slider_cur = CoreGame.Instance.ClientPlayerInstance.exp;
            // Experience before the reward. With exp 300 and a reward of 200 it is 100, so against
            // a level cost of 1000 the bar starts at 0.1 and reads "100/1000".
            slider_start = CoreGame.Instance.ClientPlayerInstance.exp - iexp;

            lv_slider.value = slider_start / slider_max;
            lb_value.text = ((int)(slider_max * lv_slider.value)).ToString() + "/" + slider_max;

            // If current experience is less than the reward, the reward must have crossed a level
            // boundary, so the level-up marker is shown.
            if (CoreGame.Instance.ClientPlayerInstance.exp < iexp)
            {
                levelUp.gameObject.SetActive(true);
            }
            else
            {
                levelUp.gameObject.SetActive(false);
            }
            // Set only when the level table has an entry, so a missing level leaves the bar
            // static.
            bplay = true;
        }
    }

    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        // The controller is told after the base teardown has run.
        UISingleton<BattleRewardCtrl>.Instance.BeforeOnDestroy();
    }
    protected override void OnUpdate()
    {
        base.OnUpdate();
        UpdateExpSlider();
    }
    public void UpdateExpSlider()
    {
        if (!bplay)
            return;
        if (slider_cur > slider_start)
        {
            // The step per second is (cur - start) / max, so the fill takes about one second
            // whatever the gain. For cur 300, start 100 and max 1000 it moves 0.2 per second,
            // going from 0.1 to 0.3.
            lv_slider.value += Time.deltaTime * 1 * (slider_cur - slider_start) / slider_max;
            lb_value.text = ((int)(slider_max * lv_slider.value)).ToString() + "/" + slider_max;
            // Snaps to the exact target and stops the animation. If cur is not above start, this
            // branch never runs and bplay stays true.
            if (lv_slider.value >= slider_cur / slider_max)
            {
                lv_slider.value = slider_cur / slider_max;
                bplay = false;
            }
        }
    }

    public void SetWeeklycard()
    {
        //金币/新手模式才有每周卡显示
        if (CoreGame.Instance.curMode() == battletype.BATTLETYPE_PRIMARY || CoreGame.Instance.curMode() == battletype.BATTLETYPE_GOLDMODE)
        {
            weeklycard.SetActive(CoreGame.Instance.ClientPlayerInstance.bweeklycard);
        }
        else
        {
            weeklycard.SetActive(false);
        }
    }
}
