/*
 * Drives the in-battle HUD for a single match. It covers the skill buttons with their cooldown
 * overlays, the pre-battle countdown and the match timer, the kill feed and tip queue, score and
 * kill labels, the latency readout, the gold and Dim counters, the panels for each mode, and the
 * copy-level star tasks. OnUpdate is the per-frame hub: it runs the cooldown ticks only while
 * their flags are set, then the meteorite timeout, the kill-content timer, the tip queue, latency
 * polling and the counter stepping. The view shares state with the UISingleton<BattleCtrl>
 * instance: it reads and dequeues _battletipsLst, animates toward _curGoldCount and _curDimCount,
 * seeds them in OnStart and resets that data in BeforeOnDestroy. SetModel stores the mode in
 * type1, which SetCountDown reads, so the mode should be set before the match timer is started;
 * until then type1 is 0, which the timer accepts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalviTix;
using UnityEngine;

/// <summary>
/// 游戏内界面
/// </summary>
public class UIBattleView : UIWindowViewBase
{
    /// <summary>
    /// 右下角摇杆方向提示
    /// </summary>
    [SerializeField]
    private UILabel _lblSkillCancel;
    //外发光
    [SerializeField]
    private GameObject _objSkill1_kuai;
    /// <summary>
    /// Each *_kuai object here is moved under a finger position by the matching
    /// Set_Skill*_Kuai_Posstion call and reset to the origin by the matching Hide_Skill*_Kuai call.
    /// </summary>
    [SerializeField]
    private GameObject _objSkill2_kuai;
    [SerializeField]
    private GameObject _objSkill3_kuai;

    /// <summary>
    /// The *_bg objects are switched on and off together with the *_kuai object of the same number,
    /// so each pair is visible only while an aimed skill is being dragged.
    /// </summary>
    [SerializeField]
    private GameObject _objSkill1_bg;
    [SerializeField]
    private GameObject _objSkill2_bg;
    [SerializeField]
    private GameObject _objSkill3_bg;

    /// <summary>
    ///瞬间移动按钮 
    /// </summary>
	public GameObject btnMomentMove;    
    /// <summary>
    ///特殊技能按钮 
    /// </summary>
    public GameObject btnSpecialSkill2;
    /// <summary>
    /// Its localPosition is the end point of the flying icon tween in OnPlayEatBoxSkill, so moving
    /// this button in the layout also moves where the picked-up icon lands.
    /// </summary>
    public GameObject btnSpecialSkill3;


    /// <summary>
    /// 自爆技能键
    /// </summary>
    public GameObject btnSelfBlastSkill;
    /// <summary>
    /// Hidden in OnStart; only SetbtnCanelSkill shows it again.
    /// </summary>
    public GameObject btnCanelSkill;

    /// <summary>
	///瞬间移动按钮的状态图片
    /// </summary>
    [SerializeField]
    private UISprite btnMomentMoveSprite;
    /// <summary>
    /// Sprite of the special skill button, replaced through SetbtnSpecialSkillSprite.
    /// </summary>
    [SerializeField]
    private UISprite btnSpecialSkillSprite;
    /// <summary>
    /// Starts as "prop_the_blood" in OnStart, takes the picked-up skill icon when the
    /// OnPlayEatBoxSkill tween finishes, and returns to "prop_the_blood" in OnReleaseSkill3Finish.
    /// </summary>
    [SerializeField]
    private UISprite btnSpecialSkill3Sprite;
    [SerializeField]
    private UISprite btnSelfBlastSkillSprite;
    /// <summary>
    /// 瞬间移动的CD时间
    /// </summary>
    [SerializeField]
    private UISprite MomentCDTime;
    /// <summary>
    /// 特殊技能的CD时间
    /// </summary>
    [SerializeField]
    private UISprite SpecialSkillCDTime;

    /// <summary>
    /// 瞬间移动可以使用时的反光图片
    /// </summary>
    [SerializeField]
    private GameObject MomentEffectTime;
    /// <summary>
    /// 特殊技能可以释放能释放时的反光图片
    /// </summary>
    [SerializeField]
    private GameObject SpecialSkillEffectTime;
    /// <summary>
    /// 自爆技能冷却时间显示
    /// </summary>
    [SerializeField]
    private UISprite SelfBlastSkillCDTime;
    /// <summary>
    /// Unlike the move and special skill glows, this effect has no timer here; it changes only
    /// through SetSelfBlastEffect.
    /// </summary>
    [SerializeField]
    private GameObject SelfBlastEffect;


    /// <summary>
    /// 击杀数
    /// </summary>
    [SerializeField]
    private UILabel Lb_Curkill;
    /// <summary>
    /// 当前积分
    /// </summary>
    [SerializeField]
    private UILabel Lb_CurScoreNum;
    /// <summary>
    /// 倒计时
    /// </summary>
    [SerializeField]
    private UILabel Lb_countdown;
    /// <summary>
    /// 击杀数red
    /// </summary>
    [SerializeField]
    private UILabel Lb_RedKill;
    /// <summary>
    /// 击杀数blue
    /// </summary>
    [SerializeField]
    private UILabel Lb_blueKill;
    /// <summary>
    /// 积分red
    /// </summary>
    [SerializeField]
    private UISlider slider_red;
    /// <summary>
    /// 积分blue
    /// </summary>
    [SerializeField]
    private UISlider slider_blue;
    /// <summary>
    /// 飘字
    /// </summary>
    [SerializeField]
    private GameObject FlutterRoot;
    /// <summary>
    /// 飘字显示motrueFB显示战斗专用
    /// </summary>
    [SerializeField]
    private UISprite spFlutter;

    /// <summary>
    /// 战斗开始前的倒计时
    /// </summary>
    [SerializeField]
    public GameObject BattleCDRoot;

    /// <summary>
    /// 战斗开始前倒计时的数字
    /// </summary>
    [SerializeField]
    private UISprite spbattleCD;

    /// <summary>
    /// 战斗开始前倒计时的GO
    /// </summary>
    [SerializeField]
    private UISprite icongo;

    /// <summary>
    /// 场景灾害表现-->火海。显示状态下时，继续更新第一人称相机震动
    /// </summary>
    [SerializeField]
    private GameObject _obj_SceneTrap_Meteorite;

    /// <summary>
    /// The three labels and _spKillContent below make up one kill-feed line: PlayBattleTipsUI fills
    /// and shows them, and ResetBattleTips hides all four.
    /// </summary>
    [SerializeField]
    private UILabel _lblKillContent1;
    [SerializeField]
    private UILabel _lblKillContent2;
    [SerializeField]
    private UILabel _lblKillContent3;
    /// <summary>
    /// Carries its own TweenPosition, which is rewound and replayed separately from the tween found
    /// above _lblKillContent1.
    /// </summary>
    [SerializeField]
    private UISprite _spKillContent;

    /// <summary>
    /// 退出按钮
    /// </summary>
    [SerializeField]
    private GameObject quitbureaubtn;

    /// <summary>
    /// 摇杆上方的指南针
    /// </summary>
    [SerializeField]
    private GameObject Fingerguide;
    /// <summary>
    /// 摇杆上方的指南针
    /// </summary>
    public GameObject cameraviewbtn;
    /// <summary>
    /// 瞬间移动
    /// </summary>
    [SerializeField]
    private UILabel MomentMoveName;
    /// <summary>
    /// 战斗技能（攻击）
    /// </summary>
    [SerializeField]
    private UILabel SpecialSkillName;
    /// <summary>
    /// 战斗技能（吃球）
    /// </summary>
    [SerializeField]
    private UILabel SpecialSkill3Name;
    /// <summary>
    /// 爆车技能
    /// </summary>
    [SerializeField]
    private UILabel SelfBlastSkillName;

    /// <summary>
    /// team, personal and copy are the mode panels that SetModel switches on or off.
    /// </summary>
    [SerializeField]
    private GameObject team;
    [SerializeField]
    private GameObject personal;
    [SerializeField]
    private GameObject copy;
    /// <summary>
    /// Ranking panel, shown in modes 0 and 5 and hidden in modes 3 and 4 by SetModel.
    /// </summary>
    [SerializeField]
    private GameObject RankinglistPanelItemPanel;
    /// <summary>
    /// 移动摇杆
    /// </summary>
    [SerializeField]
    public UpdateMoveJoystick updateMoveJoystick;
    /// <summary>
    /// 简易版摇杆
    /// </summary>
    [SerializeField]
    private GameObject NewEasyTouchRoot;

    /// <summary>
    /// Operation操作摇杆的地图role，用来控制新老摇杆的隐藏
    /// </summary>
    [SerializeField]
    public GameObject operationRoot;

    /// <summary>
    /// UI整体显示根节点
    /// </summary>
    [SerializeField]
    private GameObject Root;

    /// <summary>
    /// Map info block, shown with the map name in OnStart and hidden once the pre-battle countdown
    /// shows a digit.
    /// </summary>
    [SerializeField]
    private GameObject _objMapInfo;
    [SerializeField]
    private UILabel _lblMapName;


    /// <summary>
    /// 排行榜单位
    /// </summary>
    public List<RankinglistPanelItem> RankinglistPanelItemList;
    /// <summary>
    /// Invoked first in every OnUpdate, before any of the view's own per-frame work, so outside
    /// code can hook into the HUD's frame.
    /// </summary>
    public Action OnUpdateCallBack;
    /// <summary>
    /// Played from SetLb_countdown on every timer update whose remaining seconds are 60 or fewer.
    /// </summary>
    public Animation CountDownAnimation;
    /// <summary>
    /// StartOpenUpgrade writes to entries i and i + 3 for each upgrade id, so with three ids this
    /// list needs at least six items.
    /// </summary>
    public List<BattleSkillItem> skillBattleList;
    /// <summary>
    /// 战斗开始前的提示倒计时
    /// </summary>
    private float _fShowBattleTipsTime = 4f;

    /// <summary>
    /// Shows the value of ParamsData row 6 in mode 1 or row 7 in mode 2, set by SetModel.
    /// </summary>
    [SerializeField]
    private UILabel lb_TeamNum;
    public GameObject Team_effect;
    /// <summary>
    /// Matches the clicked object by name, using a case-insensitive comparison in the current
    /// culture, and not by reference. Each button turns into a string event on the UIDispatcher
    /// singleton that other code listens for. The two checks are independent, so an object whose
    /// name matches both buttons would dispatch both events.
    /// </summary>
    protected override void OnGetBtnClick(GameObject go)
    {
        // The null check lets a layout without a quit button skip the name comparison.
        if (quitbureaubtn != null && go.name.Equals(quitbureaubtn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIBattleView_quitbureaubtn");
        }
        // Same name-based routing for the camera view button.
        if (cameraviewbtn != null && go.name.Equals(cameraviewbtn.name, StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIBattleView_cameraviewbtn");
        }
    }

    /// <summary>
    /// Sets up the HUD for a new match. It puts the pick-up button back to its default sprite,
    /// empties both cooldown overlays and shows their glow, registers with the guidance manager,
    /// wires the two panel toggle buttons, shows the map name and hides the cancel button.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();

        if (UIGuidanceMgr.StopGuidance)
        {
            // Only runs when guidance is stopped.
            SetTouchModeExplain(true);
        }
        
        // Same default sprite that OnReleaseSkill3Finish restores.
        btnSpecialSkill3Sprite.spriteName = "prop_the_blood";
        MomentCDTime.fillAmount = 0;
        MomentEffectTime.SetActive(true);

        // An int 0 empties the special skill overlay; this has to match the glow being shown on
        // the next line so the button reads as ready.
        SetSpecialSkillCDTimeDefault(0);
        SpecialSkillEffectTime.SetActive(true);

        // Registers this view as the battle panel so the guidance system can find its widgets.
        UIGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIBattlepanel, this);
        // The toggle handlers flip bClose and bRankClose, so the first click on each button plays
        // its tween forward.
        UIEventListener.Get(btn_openorclose).onClick = OpenOrColseClick;
        UIEventListener.Get(btn_rankclose).onClick = RankOpenOrColseClick;
        SetMapInfo(true);
        btnCanelSkill.SetActive(false);

        // Seeds the shared counters. UpdateAddGold and UpdateAddDim then step the labels toward
        // 100 and 0, by 5 per frame, from whatever text the labels held.
        UISingleton<BattleCtrl>.Instance._curGoldCount = 100;
        UISingleton<BattleCtrl>.Instance._curDimCount = 0;

    }
    /// <summary>
    /// 是否开启新手引导时，设置新手操作摇杆
    /// </summary>
    /// <param name="active"></param>
    public void SetTouchModeExplain(bool active = true)
    {
    }
    private void SetOperateExplain(float time)
    {
    }


    /// <summary>
    /// The base update runs first. The two cooldown ticks run only while their flags are set; the
    /// remaining steps run every frame and keep their own guards.
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (OnUpdateCallBack != null)
            OnUpdateCallBack();
        if (bMomentCDTime)
        {
            UpdateMomentCDTime();
        }
        if (bSpecialSkillCDTime)
        {
            UpdateSpecialSkillCDTime();
        }
        // UpdateShow only drives the meteorite timeout.
        UpdateShow();
        UpdateKillContent();
        UpdateBattleTips();
        // Polls latency on its own timer, whose interval depends on the current latency band.
        UpdateNetWork();
        // Both counter steps run each frame and do nothing once the label equals the shared value.
        UpdateAddGold();
        UpdateAddDim();
    }
    /// <summary>
    /// UpdateTask indexes 0 to 2, one entry per star task.
    /// </summary>
    public List<BattleStarinfoItem> starinfos;
    /// <summary>
    /// 瞬间移动CDTIME
    /// </summary>
    public void SetMomentCDTime(float value)
    {
        // value is the cooldown length in seconds, and both the remaining time and the divisor
        // start at it. For example, value 4 gives a full overlay; after 1 s the overlay is 3 / 4 =
        // 0.75, and once the remaining time is back to zero the glow shows again.
        MomentCDTime.fillAmount = 1;
        MomentEffectTime.SetActive(false);
        // Kept as the divisor in UpdateMomentCDTime so the overlay scales from 1 down to 0.
        targetvalue = value;
        fillAmount = value;
        // Starts the per-frame tick in OnUpdate; calling this again while a cooldown runs restarts
        // it from full.
        bMomentCDTime = true;
    }
    bool bMomentCDTime = false;
    float fillAmount = 0;
    float targetvalue = 0;
    /// <summary>
    /// Counts the remaining time down by frame time and sets the overlay to remaining / total. The
    /// clamp to zero, the flag clear and the glow happen on the first frame that finds the counter
    /// at or below zero. The frame that pushed it below zero still writes a slightly negative
    /// ratio.
    /// </summary>
    void UpdateMomentCDTime()
    {
        if (fillAmount <= 0)
        {
            fillAmount = 0;
            bMomentCDTime = false;
            MomentEffectTime.SetActive(true);
        }
        else {
            fillAmount -= Time.deltaTime;
        }
        MomentCDTime.fillAmount = fillAmount/ targetvalue;
    }

    /// <summary>
    /// The simple setters below only toggle or set the named widget; none of them touch the
    /// cooldown flags or timers.
    /// </summary>
    public void SetBtnSpecialSkill(bool active)
    {
        btnSpecialSkill2.SetActive(active);
    }

    public void SetbtnCanelSkill(bool active)
    {
        btnCanelSkill.SetActive(active);
    }
    public void SetBtnSpecialSkill3(bool active)
    {
        btnSpecialSkill3.SetActive(active);
    }

    public void SetBtnMomentMove(bool active)
    {
        btnMomentMove.SetActive(active);
    }

    /// <summary>
    /// Only the self-blast cooldown sprite's object is toggled; unlike the other two skills, there
    /// is no fill countdown for it here.
    /// </summary>
    public void SetBtnSelfBlastCDTime(bool active)
    {
        SelfBlastSkillCDTime.gameObject.SetActive(active);
    }
    public void SetSelfBlastEffect(bool active)
    {
        SelfBlastEffect.SetActive(active);
    }
    public void SetBtnSelfBlastSkill(bool active)
    {
        btnSelfBlastSkill.SetActive(active);
    }

    /// <summary>
    /// Shows or hides the camera button; the float overload further down rotates it instead.
    /// </summary>
    public void SetCameraviewbtn(bool active)
    {
        cameraviewbtn.SetActive(active);
    }

    public void SetFingerguidebtn(bool active)
    {
        Fingerguide.SetActive(active);
    }
    public void SetBtnQuitBureau(bool active)
    {
        quitbureaubtn.SetActive(active);
    }
    /// <summary>
    /// The int is written straight into fillAmount, so 0 empties the overlay and 1 fills it. A
    /// running countdown overwrites this on its next tick because bSpecialSkillCDTime is left
    /// unchanged.
    /// </summary>
    public void SetSpecialSkillCDTimeDefault(int value)
    {
        SpecialSkillCDTime.fillAmount = value;
    }
    /// <summary>
    /// Remaining seconds and total seconds of the special skill cooldown, read by
    /// UpdateSpecialSkillCDTime.
    /// </summary>
    float SpecialSkillfillAmount = 0;
    float SpecialSkillValue = 0;
    /// <summary>
    /// 特殊技能CDTIME
    /// </summary>
    public void SetSpecialSkillCDTime(float value)
    {
        // Same scheme as SetMomentCDTime: the overlay starts full, the glow is hidden, and the
        // remaining time and divisor both start at value.
        SpecialSkillCDTime.fillAmount = 1;
        SpecialSkillEffectTime.SetActive(false);
        SpecialSkillValue = value;
        SpecialSkillfillAmount = value;
        bSpecialSkillCDTime = true;
    }
    /// <summary>
    /// 特殊技能时快
    /// </summary>
    bool bSpecialSkillCDTime = false;
    /// <summary>
    /// Mirrors UpdateMomentCDTime with the special skill fields. For example, a 10 s cooldown after
    /// 2.5 s gives an overlay of 7.5 / 10 = 0.75.
    /// </summary>
    void UpdateSpecialSkillCDTime()
    {
        if (SpecialSkillfillAmount <= 0)
        {
            SpecialSkillfillAmount = 0;
            bSpecialSkillCDTime = false;
            SpecialSkillEffectTime.SetActive(true);
        }
        else {
            SpecialSkillfillAmount -= Time.deltaTime;
        }
        SpecialSkillCDTime.fillAmount = SpecialSkillfillAmount / SpecialSkillValue;
    }
    //时间结束
    DateTime TargetTime;

    /// <summary>
    /// Handles one tick of the pre-battle countdown. Values above 1 show a digit sprite chosen as
    /// CDTime - 2, so 4 gives "daoshu__0002" and 2 gives "daoshu__0000". A value of 1 shows the GO
    /// icon and asks BattleCtrl to start the match limits. Values of 0 or less only make sure the
    /// root is active.
    /// </summary>
    public void OnShowStartCDTime(int CDTime)
    {
        if (!BattleCDRoot.activeInHierarchy)
        {
            BattleCDRoot.SetActive(true);
        }
        if (CDTime > 1)
        {
            // The map name is hidden as soon as countdown digits appear.
            SetMapInfo(false);
            OnPlayAnimation();
            icongo.gameObject.SetActive(false);
            spbattleCD.gameObject.SetActive(true);
            // The format pads with a literal "000", so a CDTime of 12 would ask for
            // "daoshu__00010".
            spbattleCD.spriteName = string.Format("daoshu__000{0}",CDTime - 2);
        }
        else if (CDTime == 1)
        {
            OnPlayAnimation();
            icongo.gameObject.SetActive(true);
            spbattleCD.gameObject.SetActive(false);
            // At GO the view hands over to BattleCtrl; its StartLimit calls are what start the
            // match timer.
            UISingleton<BattleCtrl>.Instance.SetFindshTime();
            UISingleton<BattleCtrl>.Instance.StartLimit();
        }
    }

    /// <summary>
    /// Restarts the alpha and scale tweens on BattleCDRoot from their start so each number pops in
    /// afresh. Both components must be present on that object.
    /// </summary>
    void OnPlayAnimation()
    {
        TweenAlpha tweenalpha = BattleCDRoot.GetComponent<TweenAlpha>();
        tweenalpha.ResetToBeginning();
        tweenalpha.PlayForward();

        TweenScale tweenscale = BattleCDRoot.GetComponent<TweenScale>();
        tweenscale.ResetToBeginning();
        tweenscale.PlayForward();
    }
    /// <summary>
    /// Clears the shared battle data before the view goes away, then stops the timer coroutine.
    /// That stop happens only in the modes SetCountDown accepts.
    /// </summary>
    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        UISingleton<BattleCtrl>.Instance.ResetDataEmpty();
        SetCountDown(false);
    }

    /// <summary>
    /// Stores the end time before starting the coroutine, because OnCountDown reads TargetTime on
    /// its first pass.
    /// </summary>
    public void StartLimit(DateTime _TargetTime)
    {
        TargetTime = _TargetTime;
        SetCountDown(true);
    }

    /// <summary>
    /// Handle to the running timer coroutine, so a restart or a stop can end the previous one.
    /// </summary>
    private Coroutine _countDownCoroutine;

    /// <summary>
    /// Acts only in modes 0, 3, 4 and 5 as stored in type1; in modes 1 and 2 it neither starts nor
    /// stops anything. Starting stops any earlier coroutine first, so no more than one timer
    /// updates the label.
    /// </summary>
    public void SetCountDown(bool isboo)
    {
        if (type1 == 0 || type1 == 3 || type1 == 4 || type1 == 5)
        {
            if (isboo)
            {
                if (_countDownCoroutine != null)
                {
                    StopCoroutine(_countDownCoroutine);
                }
                _countDownCoroutine = StartCoroutine(OnCountDown());
            }
            else {

                if (_countDownCoroutine != null)
                {
                    StopCoroutine(_countDownCoroutine);
                    _countDownCoroutine = null;
                }
            }
        }

    }
    /// <summary>
    /// Refreshes the timer label once a second until the remaining time reaches zero, ending after
    /// the first display of a value at or below zero.
    /// </summary>
    IEnumerator OnCountDown()
    {
        while (true)
        {
            // Text form of the remaining time, built by GlobalFunc.TimeDateDiff from the target
            // time and the local time now.
            string residueTime = GlobalFunc.TimeDateDiff(TargetTime,System.DateTime.Now);
            // DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole seconds, and
            // integer division drops the fraction. For example, 95.7 s remaining gives 957,000,000
            // / 10,000,000 = 95.
            long i = (TargetTime.Ticks - System.DateTime.Now.Ticks) / 10000000;

            // The long is passed as an int by going through its string form; SetLb_countdown uses
            // it for the 60-second warning.
            SetLb_countdown(residueTime, int.Parse(i.ToString()));
            if (i <= 0)
            {
                break;
            }
            // Waits in scaled game time, so the label refreshes about once per second while the
            // game runs at normal speed.
            yield return new WaitForSeconds(1);
        }
    }

    #region 场景灾害表现--火海
    /// <summary>
    /// 设置灾难 -- 火海。。。。
    /// </summary>
    /// <param name="bShow">bShow为true--开启界面震动</param>
    /// <param name="_showTime">执行表现的时间</param>
    public void Set_SceneTrap_Meteorite_Visble(bool bShow, float _showTime)
    {
        // Without the effect object, the call does nothing and no timer is started.
        if (null == _obj_SceneTrap_Meteorite)
        {
            return;
        }

        // Times are taken from realtimeSinceStartup, so the hide is unaffected by the game's time
        // scale. _bDeal is set even when bShow is false, so Update_Meteorite still runs
        // Hide_Meteorite once the time is up.
        _obj_SceneTrap_Meteorite.SetActive(bShow);
        _Show_Meteorite_Time = _showTime;
        _show_currect_time = Time.realtimeSinceStartup;
        _bDeal = true;
    }
    /// <summary>
    /// 关闭陨石动画。
    /// </summary>
    void Hide_Meteorite()
    {
        // Clears the timer state with the object so Update_Meteorite stops checking.
        if (null == _obj_SceneTrap_Meteorite)
        {
            return;
        }
        _obj_SceneTrap_Meteorite.SetActive(false);
        _bDeal = false;
        _show_currect_time = 0;
        _Show_Meteorite_Time = 0;
    }
    /// <summary>
    /// 场景环境表现: 陨石来袭
    /// </summary>
    void Update_Meteorite()
    {
        // No work once the effect has been hidden or was never started.
        if (_bDeal == false)
        {
            return;
        }

        // For example, shown at 100.0 s with _showTime 3: the first frame at 103.0 s or later
        // hides it.
        if (Time.realtimeSinceStartup - _show_currect_time >= _Show_Meteorite_Time)
        {
            Hide_Meteorite();
        }
    }

    /// <summary>
    /// 场景灾害表现--火海。显示状态下时，继续更新第一人称相机震动
    /// </summary>
    float _Show_Meteorite_Time = 0;

    /// <summary>
    /// 窗口计时
    /// </summary>
    float _show_currect_time = 0;

    /// <summary>
    /// 是否需要继续操作场景灾害表现：陨石、火海。。。。。。
    /// </summary>
    bool _bDeal = false;
    #endregion

    ///<summary>
    ///表演动画
    /// </summary>
    private void UpdateShow()
    {
        // The only step in UpdateShow is the meteorite timeout check.
        Update_Meteorite();
    }

    #region 隐藏显示飘字
    /// <summary>
    /// 设置飘字
    /// </summary>
    /// <param name="target">调用Ctrl</param>
    /// <param name="messageId">messageId可以看messageInfo表</param>
    public void SetFlutter(GameObject target,int messageId)
    {
        // Shows the floating text root and replays its position tween from the start; the tween's
        // finish callback hides the root again.
        FlutterRoot.SetActive(true);
        MessageInfo messageInfo = SingletonTable<MessageInfoManager>.Instance.GetItem(messageId);
        // Message ids 26 to 29 each pick a sprite; any other id keeps whatever sprite was shown
        // last.
        if (messageId == 26)
        {
            spFlutter.spriteName = "team_tsz1";
        }
        else if (messageId == 27)
        {
            spFlutter.spriteName = "team_tsz0";
        }
        else if (messageId == 28)
        {
            spFlutter.spriteName = "team_tsz3";
        }
        else if (messageId == 29)
        {
            spFlutter.spriteName = "team_tsz";
        }
        
        // Rewinding before playing lets a new call restart the float even while an earlier one is
        // still moving.
        TweenPosition tweenPosition = spFlutter.transform.GetComponent<TweenPosition>();
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
        EventDelegate.Add(tweenPosition.onFinished, OnTweenPositionFinished);
    }
    #region 通过onFinished回调隐藏HitNumEx
    /// <summary>
    /// Hooked onto the float tween's onFinished, so FlutterRoot stays visible only for one tween
    /// run.
    /// </summary>
    private void OnTweenPositionFinished()
    {
        FlutterRoot.SetActive(false);
    }
    #endregion
    #endregion

    /// <summary>
    /// Puts the pick-up button back to its default sprite; the name becomes a single space.
    /// </summary>
    public void OnReleaseSkill3Finish()
    {
        btnSpecialSkill3Sprite.spriteName = "prop_the_blood";
        SpecialSkill3Name.text = " ";
    }

    /// <summary>
    /// Flies the picked-up skill icon from the local origin to the pick-up button. Only when that
    /// tween finishes do the button's sprite and name change and the skill id go to the owner car's
    /// skill operation manager, so the button never changes before the icon arrives. Without the
    /// icon object the call does nothing.
    /// </summary>
    public void OnPlayEatBoxSkill(int skillId, Vector3 position, string icon, string skillname)
    {
        if (tweenPositionSkillIcon == null)
        {
            return;
        }

        if (!tweenPositionSkillIcon.activeInHierarchy)
        {
            tweenPositionSkillIcon.SetActive(true);
        }
        UISprite iconSprite = tweenPositionSkillIcon.GetComponent<UISprite>();
        iconSprite.spriteName = icon;
        TweenPosition tweenPosition = tweenPositionSkillIcon.GetComponent<TweenPosition>();
        
        // The callback captures this call's skillId, icon and skillname.
        EventDelegate.Add(tweenPosition.onFinished,
            delegate()
            {
                btnSpecialSkill3Sprite.spriteName = icon;
                SpecialSkill3Name.text = skillname;
                tweenPositionSkillIcon.SetActive(false);
                CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.SetSkillId3(skillId);
                return;
            });
        // from and to are set after the rewind and before PlayForward, so this run of the tween
        // uses the new end points.
        tweenPosition.ResetToBeginning();
        tweenPosition.from = Vector3.zero;
        tweenPosition.to = btnSpecialSkill3.transform.localPosition;
        tweenPosition.PlayForward();
    }

    #region 通过onFinished回调隐藏BattleTips
    /// <summary>
    /// Ends the kill-content timer; UpdateKillContent calls it 2 s after SetKillContent.
    /// </summary>
    private void OnTweenBattleTipsColorFinish()
    {
        _bTickKilltime = false;
    }
    #endregion

    /// <summary>
    /// 击杀后显示击杀内容
    /// </summary>
    /// <param name="content1"></param>
    /// <param name="content2"></param>
    public void SetKillContent(string content1, string content2)
    {
        // Needs the first two labels; the third label and the sprite are not touched here.
        if (null == _lblKillContent1 || null == _lblKillContent2)
        {
            return;
        }

        // The alpha tween is restarted only when one has been set.
        if (_KillTweenAlpha != null)
        {
            _KillTweenAlpha.ResetToBeginning();
            _KillTweenAlpha.PlayForward();
        }

        _lblKillContent1.text = content1;
        _lblKillContent2.text = content2;
        // Real time since startup, so the 2-second window in UpdateKillContent ignores the time
        // scale.
        _currentKillTime = Time.realtimeSinceStartup;
        _bTickKilltime = true;
    }

    #region Battle Tips
    /// <summary>
    /// Start time and running flag of the kill-content window, and its optional fade tween.
    /// </summary>
    private float _currentKillTime = 0;
    private bool _bTickKilltime = false;

    private TweenAlpha _KillTweenAlpha;
    #endregion

    #region updateKilTime
    /// <summary>
    /// Clears the flag once 2 s of real time have passed. For example, content set at 50.0 s is
    /// released on the first frame at or after 52.0 s.
    /// </summary>
    private void UpdateKillContent()
    {
        if (_bTickKilltime == false)
        {
            return;
        }

        if (Time.realtimeSinceStartup - _currentKillTime >= 2)
        {
            OnTweenBattleTipsColorFinish();
        }

    }
    #endregion

    /// <summary>
    /// Treats BattleCtrl._battletipsLst as a queue whose head is the tip on screen. Every 4 s of
    /// accumulated frame time while the list is not empty, the head is hidden and removed, and the
    /// new head is shown. For example, with [A, B] the tick removes A and shows B, and B is removed
    /// on the next tick. While the list is empty the accumulator stops where it is.
    /// </summary>
    void UpdateBattleTips()
    {
        if (UISingleton<BattleCtrl>.Instance._battletipsLst == null || UISingleton<BattleCtrl>.Instance._battletipsLst.Count == 0)
            return;
        _fShowBattleTipTimeCur += Time.deltaTime;
        if (_fShowBattleTipTimeCur >= _fShowBattleTipsTime)
        {
            _fShowBattleTipTimeCur = 0.0f;
            ResetBattleTips();
            if (UISingleton<BattleCtrl>.Instance._battletipsLst.Count > 0)
            {
                PlayBattleTipsUI(UISingleton<BattleCtrl>.Instance._battletipsLst[0].param1, UISingleton<BattleCtrl>.Instance._battletipsLst[0].param2, UISingleton<BattleCtrl>.Instance._battletipsLst[0].type);
            }
        }
    }

    /// <summary>
    /// Rewinds both kill-feed tweens, hides the four widgets and drops the queue head. Removal
    /// happens only when the list exists and has entries.
    /// </summary>
    public void ResetBattleTips()
    {
        // GetComponentInParent also checks the label's own object, so the tween may sit on the
        // label or on any parent.
        TweenPosition tweenPosition = _lblKillContent1.gameObject.GetComponentInParent<TweenPosition>();
        TweenPosition tweenPositionspri = _spKillContent.GetComponent<TweenPosition>();

        if (tweenPositionspri != null)
        {
            tweenPositionspri.ResetToBeginning();
        }
        if (tweenPosition != null)
        {
            tweenPosition.ResetToBeginning();
        }
        _lblKillContent1.gameObject.SetActive(false);
        _lblKillContent2.gameObject.SetActive(false);
        _lblKillContent3.gameObject.SetActive(false);
        _spKillContent.gameObject.SetActive(false);

        if (UISingleton<BattleCtrl>.Instance._battletipsLst == null || UISingleton<BattleCtrl>.Instance._battletipsLst.Count == 0)
            return;
        UISingleton<BattleCtrl>.Instance._battletipsLst.RemoveAt(0);
    }

    #region BattleTipsUI

    /// <summary>
    /// 战斗开始前的提示倒计时
    /// </summary>
    private float _fShowBattleTipTimeCur = 0;

    public void PlayBattleTipsUI(int param1, int param2, int type)
    {
        // All four kill-feed widgets must exist, or nothing is shown.
        if (null == _lblKillContent1 || null == _lblKillContent2 || null == _lblKillContent3 || null == _spKillContent)
        {
            return;
        }
        

        // param1 and param2 are car ids. Both cars must resolve, even for types 6 to 9, which show
        // only the first car's name.
        CarEventLogic cCar0 = CoreGame.Instance.GameLogicInstance.GetCar(param1);
        CarEventLogic cCar1 = CoreGame.Instance.GameLogicInstance.GetCar(param2);
        if(cCar0 == null || cCar1 == null)
        {
            return;
        }
        // The widgets are shown before the type branch; a type outside 0 to 12 shows them with the
        // texts and sprite left from the last tip.
        _lblKillContent1.gameObject.SetActive(true);
        _lblKillContent2.gameObject.SetActive(true);
        _lblKillContent3.gameObject.SetActive(true);
        _spKillContent.gameObject.SetActive(true);
        // Type 0 is a plain kill line: the names and verb are set, and the badge sprite is cleared
        // and hidden.
        if (type == 0)
        {
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "摧毁了";
            _lblKillContent3.text = cCar1.CarData.username;
            _spKillContent.spriteName = string.Empty;
            _spKillContent.gameObject.SetActive(false);
        }

        else if (type == 1)
        {
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "摧毁了";
            _lblKillContent3.text = cCar1.CarData.username;
            _spKillContent.spriteName = "team_modular19";
        }
        else if (type == 2)
        {
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "摧毁了";
            _lblKillContent3.text = cCar1.CarData.username;
            _spKillContent.spriteName = "team_modular15";
        }
        else if(type == 3)
        {
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "摧毁了";
            _lblKillContent3.text = cCar1.CarData.username;
            _spKillContent.spriteName = "team_modular14";
        }
        else if (type == 4)
        {
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "摧毁了";
            _lblKillContent3.text = cCar1.CarData.username;
            _spKillContent.spriteName = "team_modular13";
        }
        else if (type == 5)
        {
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "摧毁了";
            _lblKillContent3.text = cCar1.CarData.username;
            _spKillContent.spriteName = "team_modular10";
        }
        else if (type == 6)
        {
            // Types 6, 7 and 8 show streak counts of 4, 7 and 10 as fixed text instead of the
            // second car's name.
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "连续摧毁了";
            _lblKillContent3.text = "4辆车";
            _spKillContent.spriteName = "team_modular20";
        }
        else if (type == 7)
        {
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "连续摧毁了";
            _lblKillContent3.text = "7辆车";
            _spKillContent.spriteName = "team_modular17";
        }
        else if (type == 8)
        {
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "连续摧毁了";
            _lblKillContent3.text = "10辆车";
            _spKillContent.spriteName = "team_modular18";
        }
        else if (type == 9)
        {
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "摧毁了";
            _lblKillContent3.text = "无数辆车";
            _spKillContent.spriteName = "team_modular16";
        }
        else if (type == 10)
        {
            // Types 10, 11 and 12 share one badge sprite and differ only in the verb text.
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "终结了第一名";
            _lblKillContent3.text = cCar1.CarData.username;
            _spKillContent.spriteName = "team_modular12";
        }
        else if(type == 11)
        {
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "终结了天下无双";
            _lblKillContent3.text = cCar1.CarData.username;
            _spKillContent.spriteName = "team_modular12";
        }
        else if (type == 12)
        {
            _lblKillContent1.text = cCar0.CarData.username;
            _lblKillContent2.text = "终结了车神降临";
            _lblKillContent3.text = cCar1.CarData.username;
            _spKillContent.spriteName = "team_modular12";
        }

        // The tweens are replayed from the start so the line slides in again for each tip.
        TweenPosition tweenPosition = _lblKillContent1.gameObject.GetComponentInParent<TweenPosition>();
        TweenPosition tweenPositionspri = _spKillContent.GetComponent<TweenPosition>();
        if (tweenPosition != null)
        {
            tweenPosition.ResetToBeginning();
            tweenPosition.PlayForward();
        }
        if (tweenPositionspri != null)
        {
            tweenPositionspri.ResetToBeginning();
            tweenPositionspri.PlayForward();
        }
    }
    #endregion

    protected override void OnOpen()
    {
    }

    /// <summary>
    /// Slides the wave label in from x -719 to 0 over 1 s with the text "第N/M波敌人"; for example, 2
    /// and 5 give "第2/5波敌人". Three seconds later RemoveWave slides it out.
    /// </summary>
    public void SetWave(int curwave,int titlewave)
    {
        #region 显示第N波敌人

        _lblWave.transform.localPosition = new Vector3(-719, 164, 0);
        TweenPosition.Begin(_lblWave.gameObject, 1f, new Vector3(0, 164, 0),false);

        _lblWave.text = "第" + curwave + "/" + titlewave + "波敌人";

        // Invoke finds RemoveWave by its name string, so renaming that method silently stops the
        // label from leaving.
        Invoke("RemoveWave", 3f);
        #endregion
    }

    /// <summary>
    /// Slides the wave label to x 719 over 1 s without hiding it.
    /// </summary>
    public void RemoveWave()
    {
        TweenPosition.Begin(_lblWave.gameObject, 1f, new Vector3(719, 164, 0), false);
    }

    /// <summary>
    /// 设置战斗模式
    /// </summary>
    /// <param name="_type"></param>
    public void SetModel(int _type)
    {
        // Stored first, so SetCountDown sees the mode even when no branch below matches.
        type1 = _type;
        // Modes set here: 0 and 5 show the personal and ranking panels, and 5 also the gold and
        // Dim blocks. Mode 3 shows the personal, copy and wave widgets without ranking. Mode 4
        // hides the team, personal and ranking panels and the latency label. Modes 1 and 2 show
        // the team panel instead of the personal one and leave copy and ranking as they were.
        if (_type == 0)
        {
            team.SetActive(false);
            personal.SetActive(true);
            copy.SetActive(false);
            RankinglistPanelItemPanel.SetActive(true);
        }
        else if (_type == 4)
        {
            team.SetActive(false);
            SetPersonal(false);
            RankinglistPanelItemPanel.SetActive(false);
            network_num.gameObject.SetActive(false);
        }
        else if (_type == 2)
        {
            // The team number label shows the value of ParamsData row 7 in mode 2 and row 6 in
            // mode 1.
            ParamsData paramsData = SingletonTable<ParamsDataManager>.Instance.GetItem(7);
            lb_TeamNum.text = paramsData.value.ToString();
            team.SetActive(true);
            personal.SetActive(false);
        }
        else if (_type == 1)
        {
            ParamsData paramsData = SingletonTable<ParamsDataManager>.Instance.GetItem(6);
            lb_TeamNum.text = paramsData.value.ToString();
            team.SetActive(true);
            personal.SetActive(false);
        }
        else if (_type == 3)
        {
            team.SetActive(false);
            personal.SetActive(true);
            copy.SetActive(true);
            RankinglistPanelItemPanel.SetActive(false);
            _lblWave.gameObject.SetActive(true);
        }
        else if (_type == 5)
        {
            team.SetActive(false);
            personal.SetActive(true);
            copy.SetActive(false);
            RankinglistPanelItemPanel.SetActive(true);
            SetGoldObj(true);
        }
    }

    /// <summary>
    /// Toggles the personal panel; SetModel uses it in mode 4.
    /// </summary>
    public void SetPersonal(bool active)
    {
        personal.SetActive(active);
    }

    /// <summary>
    /// 显示多人数据
    /// </summary>
    /// <param name="b"></param>
    public void SetGoldObj(bool b)
    {
        // Switches the gold and Dim blocks together; only mode 5 turns them on in SetModel.
        _objGoldMode.SetActive(b);
        _objDimMode.SetActive(b);
    }


    /// <summary>
    /// 显示多人数据
    /// </summary>
    /// <param name="boo"></param>
    public void SetExpObjGameObject(bool boo)
    {

    }
    /// <summary>
    /// 设置等级
    /// </summary>
    /// <param name="str"></param>
    public void Setlb_lv(string str)
    {

    }

    /// <summary>
    /// 设置经验条
    /// </summary>
    /// <param name="value"></param>
    public void Setexp_slider(float value)
    {

    }

    /// <summary>
    /// 打开时能力升级
    /// </summary>
    /// <param name="grate"></param>
    public void StartOpenUpgrade(int grate, int[] intlist)
    {
        // For each skill id, looks up its SkillConfig and starts two skill items, i and i + 3,
        // with the same icon and name. The second argument after grate is a delay of i / 5, so ids
        // 0, 1 and 2 get 0, 0.2 and 0.4. A null array does nothing.
        if (intlist != null)
        {
            for (int i = 0; i < intlist.Length; i++)
            {
                SkillConfig reward = SingletonTable<SkillConfigManager>.Instance.GetItem(intlist[i]);
                skillBattleList[i].SetStart(grate, reward.icon, float.Parse(i.ToString()) / 5f, intlist[i],reward.name);
                skillBattleList[i + 3].SetStart(grate, reward.icon, float.Parse(i.ToString()) / 5f, intlist[i], reward.name);
            }
        }
        
    }

    /// <summary>
    /// Shows or hides the simple joystick root.
    /// </summary>
    public void SetEasyTouchRoot(bool active)
    {
        NewEasyTouchRoot.SetActive(active);
    }
    /// <summary>
    /// 操作摇杆的地图role，控制新老摇杆的隐藏
    /// </summary>
    /// <param name="active"></param>
    public void SetOperationRoot(bool active)
    {
        // The operation root holds the joysticks, so hiding it hides both the new and the old
        // stick.
        operationRoot.SetActive(active);
    }
    /// <summary>
    /// Shows or hides the whole HUD under Root.
    /// </summary>
    public void SetRoot(bool active)
    {
        Root.SetActive(active);
    }
    /// <summary>
    /// Rotates the camera button around the screen's z axis by angle degrees, replacing any earlier
    /// rotation.
    /// </summary>
    public void SetCameraviewbtn(float angle)
    {
        cameraviewbtn.transform.localEulerAngles = new Vector3(0, 0, angle);
    }

    /// <summary>
    /// 显示倒计时
    /// </summary>
    /// <param name="str"></param>
    public void SetLb_countdown(string str,int second)
    {
        // The text is replaced on every call, but the colour only ever turns red here. Once 60 s
        // or less remain, the label stays red and the animation is started again on every
        // once-a-second update.
        Lb_countdown.text = str;
        if (second <= 60)
        {
            Lb_countdown.color = Color.red;
            CountDownAnimation.Play();
        }
    }
    /// <summary>
    /// 设置特殊技能的名称
    /// </summary>
    /// <param name="str"></param>
    public void SetSpecialSkillName(string str)
    {
        // The name, score, kill and slider setters below write one widget each and do no checks.
        SpecialSkillName.text = str;
    }
    /// <summary>
    /// 设置自爆技能的名称
    /// </summary>
    /// <param name="str"></param>
    public void SetSelfBlastSkillName(string str)
    {
        SelfBlastSkillName.text = str;
    }
    /// <summary>
    /// 设置瞬间移动的名称
    /// </summary>
    /// <param name="str"></param>
    public void SetMomentMoveName(string str)
    {
        MomentMoveName.text = str;
    }
    /// <summary>
    /// 设置当前积分
    /// </summary>
    /// <param name="str"></param>
    public void SetLb_CurScoreNum(string str)
    {
        Lb_CurScoreNum.text = str;
    }
    /// <summary>
    /// 设置击杀数
    /// </summary>
    /// <param name="str"></param>
    public void SetLb_Curkill(string str)
    {
        Lb_Curkill.text = str;
    }
    /// <summary>
    /// 设置击杀数red
    /// </summary>
    /// <param name="str"></param>
    public void SetLb_RedKill(string str)
    {
        Lb_RedKill.text = str;
    }
    /// <summary>
    /// 设置击杀数blue
    /// </summary>
    /// <param name="str"></param>
    public void SetLb_blueKill(string str)
    {
        Lb_blueKill.text = str;
    }
    /// <summary>
    /// 设置积分red
    /// </summary>
    /// <param name="value"></param>
    public void Setslider_red(float value)
    {
        // The slider value sets how full the red score bar is.
        slider_red.value = value;
    }
    /// <summary>
    /// 设置积分blue
    /// </summary>
    /// <param name="value"></param>
    public void Setslider_blue(float value)
    {
        slider_blue.value = value;
    }
    /// <summary>
    /// red的位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetSlider_red()
    {
        // Returns the world-space position of the red slider, not its local position.
        return slider_red.transform.position;
    }
    /// <summary>
    /// blue的位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetSlider_blue()
    {
        // World-space position of the blue slider, in the same way as the red one.
        return slider_blue.transform.position;
    }
    /// <summary>
    /// 设置瞬间移动按钮的图片
    /// </summary>
    /// <param name="value"></param>
    public void SetbtnMomentMoveSprite(string value)
    {
        // Sprite setters for the skill buttons; the self-blast one follows the same pattern.
        btnMomentMoveSprite.spriteName = value;
    }
    /// <summary>
    /// 设置特殊技能按钮的图片
    /// </summary>
    /// <param name="value"></param>
    public void SetbtnSpecialSkillSprite(string value)
    {
        btnSpecialSkillSprite.spriteName = value;
    }
    public void SetSelfBlastSkillSprite(string value)
    {
        btnSelfBlastSkillSprite.spriteName = value;
    }

    /// <summary>
    /// Flying icon used by OnPlayEatBoxSkill; it must carry a UISprite and a TweenPosition and is
    /// hidden when its tween ends.
    /// </summary>
    public GameObject tweenPositionSkillIcon;

    /// <summary>
    /// 当前战斗模式
    /// </summary>
    private int type1;

    /// <summary>
    /// 波数
    /// </summary>
    [SerializeField]
    private UILabel _lblWave;

    /// <summary>
    /// 金币表现
    /// </summary>
    [SerializeField]
    private GameObject _objGoldMode;
    /// <summary>
    /// Gold label, parsed as an integer every frame by UpdateAddGold, so it must hold plain digits.
    /// </summary>
    [SerializeField]
    private UILabel _lblGoldCount;

    /// <summary>
    /// Dim block and its label; the label is parsed every frame by UpdateAddDim, so it must hold
    /// plain digits.
    /// </summary>
    [SerializeField]
    private GameObject _objDimMode;
    [SerializeField]
    private UILabel _lblDimCount;
    /// <summary>
    /// 添加金钻的显示
    /// </summary>
    public void UpdateAddGold()
    {
        // Moves the shown gold by 5 per frame toward BattleCtrl._curGoldCount without
        // overshooting. For example, showing 100 with a target of 112 gives 105, then 110, then
        // 112; showing 20 with a target of 8 gives 15, 10, then 8. When the two are equal nothing
        // is written.
        int gold = int.Parse(_lblGoldCount.text);
        if (gold < UISingleton<BattleCtrl>.Instance._curGoldCount)
        {
            gold += 5;
            if (gold > UISingleton<BattleCtrl>.Instance._curGoldCount)
            {
                gold = UISingleton<BattleCtrl>.Instance._curGoldCount;
            }
            _lblGoldCount.text = gold.ToString();
        }
        else if (gold > UISingleton<BattleCtrl>.Instance._curGoldCount)
        {
            gold -= 5;
            if (gold < UISingleton<BattleCtrl>.Instance._curGoldCount)
            {
                gold = UISingleton<BattleCtrl>.Instance._curGoldCount;
            }
            _lblGoldCount.text = gold.ToString();
        }
    }
    public void UpdateAddDim()
    {
        // Same stepping as UpdateAddGold but for the Dim label and _curDimCount; the local is
        // named gold but holds the Dim value.
        int gold = int.Parse(_lblDimCount.text);
        if (gold < UISingleton<BattleCtrl>.Instance._curDimCount)
        {
            gold += 5;
            if (gold > UISingleton<BattleCtrl>.Instance._curDimCount)
            {
                gold = UISingleton<BattleCtrl>.Instance._curDimCount;
            }
            _lblDimCount.text = gold.ToString();
        }
        else if (gold > UISingleton<BattleCtrl>.Instance._curDimCount)
        {
            gold -= 5;
            if (gold < UISingleton<BattleCtrl>.Instance._curDimCount)
            {
                gold = UISingleton<BattleCtrl>.Instance._curDimCount;
            }
            _lblDimCount.text = gold.ToString();
        }
    }
    /// <summary>
    /// 网络延迟图片
    /// </summary>
    [SerializeField]
    private UISprite network_sp;
    /// <summary>
    /// 网络延迟文字
    /// </summary>
    [SerializeField]
    private UILabel network_num;

    /// <summary>
    /// 当前网络延迟时间
    /// </summary>
    private float Networkdelay;
    /// <summary>
    /// 更新网络延迟时间
    /// </summary>
    private float NetworkdelayTime = 1;
    /// <summary>
    /// 颜色状态
    /// </summary>
    private ColorType _colorType;

    /// <summary>
    /// 设置delay倒计时
    /// </summary>
    private void UpdateNetWork()
    {
        // Networkdelay starts at 0, so the first frame polls at once. Later polls follow
        // NetworkdelayTime: 1, 3 or 5 s depending on the last band SetNetwork switched to.
        Networkdelay -= Time.deltaTime;
        if (Networkdelay <= 0)
        {
            Networkdelay = NetworkdelayTime;
            SetNetwork((ClientNetWork.Instance().GetnetworkDelay()));
        }
    }

    /// <summary>
    /// 设置网络延时
    /// </summary>
    /// <param name="ms1"></param>
    public void SetNetwork(float ms1)
    {
        // Converts seconds to whole milliseconds and clamps the result to 30 to 8000. For example,
        // 0.0123 s gives 12 ms, shown as 30 ms; 0.25 s gives 250 ms, in the yellow band.
        int ms = (int)(ms1 * 1000);

        if (ms < 30)
        {
            ms = 30;
        }
        if (ms > 8000)
        {
            ms = 8000;
        }
        // The icon and the "ms" text are refreshed on every call, before the band check can return
        // early.
        SetNetworkIcon();
        network_num.text = ms + "ms";
        if (ms < 200)
        {
            // Returning while still in the same band leaves the colours, the poll interval and the
            // tween as they are; they change only when the band changes.
            if (_colorType == ColorType.green) return;

            // Below 200 ms the view polls every second.
            NetworkdelayTime = 1f;

            network_num.color = Color.green;
            network_sp.color = Color.green;
            _colorType = ColorType.green;

            // The pulsing alpha is switched off in the green and yellow bands and on only in the
            // red band.
            TweenAlpha tween_sp = network_sp.GetComponent<TweenAlpha>();
            tween_sp.enabled = false;
        }
        else if (200 <= ms && ms < 300)
        {
            if (_colorType == ColorType.yellow) return;

            // From 200 to 299 ms the view polls every 3 s.
            NetworkdelayTime = 3f;

            network_num.color = Color.yellow;
            network_sp.color = Color.yellow;
            _colorType = ColorType.yellow;

            TweenAlpha tween_sp = network_sp.GetComponent<TweenAlpha>();
            tween_sp.enabled = false;
        }
        else
        {
            if (_colorType == ColorType.red) return;

            // From 300 ms up, after the 8000 ms clamp, the view polls every 5 s.
            NetworkdelayTime = 5f;

            network_num.color = Color.red;
            network_sp.color = Color.red;
            _colorType = ColorType.red;

            TweenAlpha tween_sp = network_sp.GetComponent<TweenAlpha>();
            tween_sp.enabled = true;
        }
    }

    /// <summary>
    /// 设置不通方式联网的状态
    /// </summary>
    private void SetNetworkIcon()
    {
        // With no connection the previous icon stays; only carrier data and local area network
        // pick an icon.
        if (NetworkReachability.NotReachable == Application.internetReachability)
        {
            return;
        }
        else if (NetworkReachability.ReachableViaCarrierDataNetwork == Application.internetReachability)
        {
            network_sp.spriteName = "zhandouyemian_yidongxinhao";
        }
        else if (NetworkReachability.ReachableViaLocalAreaNetwork == Application.internetReachability)
        {
            network_sp.spriteName = "zhandouyemian_wifixinhao";
        }
    }


    public void SetMapInfo(bool b)
    {
        // Both the block and its label must exist, or the call does nothing.
        if (null == _objMapInfo)
        {
            return;
        }

        if (null == _lblMapName)
        {
            return;
        }

        _objMapInfo.SetActive(b);
        // Hiding skips the table lookup.
        if (!b)
        {
            return;
        }

        // The map name comes from the LeveldistrictinfoDataManager row for
        // CoreGame.Instance.MapID.
        _lblMapName.text = SingletonTable<LeveldistrictinfoDataManager>.Instance.GetItem(CoreGame.Instance.MapID).Name;
    }

    [SerializeField]
    private GameObject btn_openorclose;
    [SerializeField]
    private GameObject btn_rankclose;
    [SerializeField]
    private TweenPosition _tweenPosition;
    [SerializeField]
    private TweenPosition _ranktweenPosition;
    /// <summary>
    /// Open or closed state of the two toggle panels; false means the next click plays forward.
    /// </summary>
    bool bClose = false;
    bool bRankClose = false;
    /// <summary>
    /// Each click flips bRankClose and plays the rank panel tween forward or back. The tween is
    /// enabled first if it was off, so a tween disabled after its last run plays again.
    /// </summary>
    public void RankOpenOrColseClick(GameObject go)
    {
        if (!bRankClose)
        {
            bRankClose = true;
            if (!_ranktweenPosition.enabled)
            {
                _ranktweenPosition.enabled = true;
            }
            _ranktweenPosition.PlayForward();
        }
        else
        {
            bRankClose = false;
            if (!_ranktweenPosition.enabled)
            {
                _ranktweenPosition.enabled = true;
            }
            _ranktweenPosition.PlayReverse();
        }
    }
    /// <summary>
    /// Same toggle as RankOpenOrColseClick, driving _tweenPosition with bClose.
    /// </summary>
    public void OpenOrColseClick(GameObject go)
    {
        if (!bClose)
        {
            bClose = true;
            if (!_tweenPosition.enabled)
            {
                _tweenPosition.enabled = true;
            }
            _tweenPosition.PlayForward();
        }
        else
        {
            bClose = false;
            if (!_tweenPosition.enabled)
            {
                _tweenPosition.enabled = true;
            }
            _tweenPosition.PlayReverse();
        }
    }

    /// <summary>
    /// UpdateUsingCar uses slots 0 to 2, so the list needs three items.
    /// </summary>
    public List<BattleCaruseinfoItem> _BattleCaruseinfoItems;
    /// <summary>
    /// Each of the three slots maps to one car state field: 0 hides the slot, and any other value
    /// goes to the slot's Init. Nothing here shows a hidden slot again. A null message changes
    /// nothing.
    /// </summary>
    public void UpdateUsingCar(s2c_cpy_using_car _cCpy)
    {
        if (_cCpy == null)
            return;
        if (_cCpy.carState1 == 0)
        {
            _BattleCaruseinfoItems[0].gameObject.SetActive(false);
        }
        else
        {
            _BattleCaruseinfoItems[0].Init(_cCpy.carState1);
        }
        if (_cCpy.carState2 == 0)
        {
            _BattleCaruseinfoItems[1].gameObject.SetActive(false);
        }
        else
        {
            _BattleCaruseinfoItems[1].Init(_cCpy.carState2);
        }
        if (_cCpy.carState3 == 0)
        {
            _BattleCaruseinfoItems[2].gameObject.SetActive(false);
        }
        else
        {
            _BattleCaruseinfoItems[2].Init(_cCpy.carState3);
        }

    }

    /// <summary>
    /// Each star field is a comma-separated string whose first part is a task kind and whose second
    /// part is a target count. Kinds 1, 4 and 6 show a target of 1 and never read the second part;
    /// other kinds show the second part as the target. Without a task message the progress shows as
    /// 0 with the accept state.
    /// </summary>
    public void UpdateTask(s2c_cpy_task _cCpy,CopylevelInfo _copylevelInfo)
    {
        if (_copylevelInfo == null)
            return;
        // The second part of a star field is read only for kinds other than 1, 4 and 6, so those
        // fields need at least two parts.
        string[] listarr1 = _copylevelInfo.star1.Split(',');
        string[] listarr2 = _copylevelInfo.star2.Split(',');
        string[] listarr3 = _copylevelInfo.star3.Split(',');

        if (_cCpy == null)
        {
            //固定胜利的
            if (int.Parse(listarr1[0]) == 1 || int.Parse(listarr1[0]) == 6 || int.Parse(listarr1[0]) == 4)
            {
                starinfos[0].Init(eCopyTask.eCopyTaskAccept, _copylevelInfo.dscr1, "[" + 0 + "/" + 1 + "]");
            }
            else
            {
                starinfos[0].Init(eCopyTask.eCopyTaskAccept, _copylevelInfo.dscr1, "[" + 0 + "/" + listarr1[1] + "]");
            }

            if (int.Parse(listarr2[0]) == 1 || int.Parse(listarr2[0]) == 6 || int.Parse(listarr2[0]) == 4)
            {
                starinfos[1].Init(eCopyTask.eCopyTaskAccept, _copylevelInfo.dscr2, "[" + 0 + "/" + 1 + "]");
            }
            else
            {
                starinfos[1].Init(eCopyTask.eCopyTaskAccept, _copylevelInfo.dscr2, "[" + 0 + "/" + listarr2[1] + "]");
            }

            if (int.Parse(listarr3[0]) == 1 || int.Parse(listarr3[0]) == 6 || int.Parse(listarr3[0]) == 4)
            {
                starinfos[2].Init(eCopyTask.eCopyTaskAccept, _copylevelInfo.dscr3, "[" + 0 + "/" + 1 + "]");
            }
            else
            {
                starinfos[2].Init(eCopyTask.eCopyTaskAccept, _copylevelInfo.dscr3, "[" + 0 + "/" + listarr3[1] + "]");
            }
        }
        else
        {
            //固定胜利的
            if (int.Parse(listarr1[0]) == 1 || int.Parse(listarr1[0]) == 6 || int.Parse(listarr1[0]) == 4)
            {
                // With a task message, the states are cast straight from the message to eCopyTask.
                starinfos[0].Init((eCopyTask)_cCpy.taskState1, _copylevelInfo.dscr1, "[" + _cCpy.taskValue1 + "/" + 1 + "]");
            }
            else//未通关的图
            {
                // Progress above the target is shown as the target. For example, "3,10" with value
                // 12 shows "[10/10]", and with value 7 shows "[7/10]".
                if (_cCpy.taskValue1 > int.Parse(listarr1[1]))
                    starinfos[0].Init((eCopyTask)_cCpy.taskState1, _copylevelInfo.dscr1, "[" + listarr1[1] + "/" + listarr1[1] + "]");
                else
                starinfos[0].Init((eCopyTask)_cCpy.taskState1, _copylevelInfo.dscr1, "[" + _cCpy.taskValue1 + "/" + listarr1[1] + "]");
            }

            if (int.Parse(listarr2[0]) == 1 || int.Parse(listarr2[0]) == 6 || int.Parse(listarr2[0]) == 4)
            {
                starinfos[1].Init((eCopyTask)_cCpy.taskState2, _copylevelInfo.dscr2, "[" + _cCpy.taskValue2 + "/" + 1 + "]");
            }
            else//未通关的图
            {
                if (_cCpy.taskValue2 > int.Parse(listarr2[1]))
                    starinfos[1].Init((eCopyTask)_cCpy.taskState2, _copylevelInfo.dscr2, "[" + listarr2[1] + "/" + listarr2[1] + "]");
                else
                    starinfos[1].Init((eCopyTask)_cCpy.taskState2, _copylevelInfo.dscr2, "[" + _cCpy.taskValue2 + "/" + listarr2[1] + "]");
            }
            if (int.Parse(listarr3[0]) == 1 || int.Parse(listarr3[0]) == 6 || int.Parse(listarr3[0]) == 4)
            {
                starinfos[2].Init((eCopyTask)_cCpy.taskState3, _copylevelInfo.dscr3, "[" + _cCpy.taskValue3 + "/" + 1 + "]");
            }
            else//未通关的图
            {
                if (_cCpy.taskValue3 > int.Parse(listarr3[1]))
                    starinfos[2].Init((eCopyTask)_cCpy.taskState3, _copylevelInfo.dscr3, "[" + listarr3[1] + "/" + listarr3[1] + "]");
                else
                    starinfos[2].Init((eCopyTask)_cCpy.taskState3, _copylevelInfo.dscr3, "[" + _cCpy.taskValue3 + "/" + listarr3[1] + "]");
            }
        }
    }

    public void DealSkill_1_Btn_effect(bool b)
    {
    }

    public void DealSkill_2_Btn_effect(bool b)
    {
    }
    public void DealSkill_3_Btn_effect(bool b)
    {
    }

    /// <summary>
    /// Shows the skill 1 aim marker at pos, in local coordinates, only when the car owner's current
    /// aim skill has a SkillConfig row with a non-zero AIM. Otherwise the marker is left as it is.
    /// </summary>
    public void Set_Skill1_Kuai_Posstion(Vector3 pos) 
    {
        SkillConfig data = SingletonTable<SkillConfigManager>.Instance.GetItem(CoreGame.Instance.GameLogicInstance.CarOwner._CurAimSkillID);
        if (data == null)
        {
            return;
        }

        if (data.AIM == 0)
        {
            return;
        }

        if (!_objSkill1_kuai.activeInHierarchy)
        {
            _objSkill1_kuai.SetActive(true);
        }

        if (!_objSkill1_bg.activeInHierarchy)
        {
            _objSkill1_bg.SetActive(true);
        }
        _objSkill1_kuai.transform.localPosition = pos;
    }

    /// <summary>
    /// Same as the skill 1 version, but it first checks that the game logic and its car owner exist
    /// before reading the aim skill id.
    /// </summary>
    public void Set_Skill2_Kuai_Posstion(Vector3 pos)
    {
        if (CoreGame.Instance.GameLogicInstance == null)
        {
            return;
        }

        if (CoreGame.Instance.GameLogicInstance.CarOwner == null)
        {
            return;
        }

        SkillConfig data = SingletonTable<SkillConfigManager>.Instance.GetItem(CoreGame.Instance.GameLogicInstance.CarOwner._CurAimSkillID);
        if (data == null)
        {
            return;
        }

        if (data.AIM == 0)
        {
            return;
        }

        if (!_objSkill2_kuai.activeInHierarchy)
        {
            _objSkill2_kuai.SetActive(true);
        }

        if (!_objSkill2_bg.activeInHierarchy)
        {
            _objSkill2_bg.SetActive(true);
        }
        _objSkill2_kuai.transform.localPosition = pos;
    }

    /// <summary>
    /// Skill 3 version of the aim marker, with the same checks as skill 1.
    /// </summary>
    public void Set_Skill3_Kuai_Posstion(Vector3 pos)
    {
        SkillConfig data = SingletonTable<SkillConfigManager>.Instance.GetItem(CoreGame.Instance.GameLogicInstance.CarOwner._CurAimSkillID);
        if (data == null)
        {
            return;
        }

        if (data.AIM == 0)
        {
            return;
        }

        if (!_objSkill3_kuai.activeInHierarchy)
        {
            _objSkill3_kuai.SetActive(true);
        }

        if (!_objSkill3_bg.activeInHierarchy)
        {
            _objSkill3_bg.SetActive(true);
        }
        _objSkill3_kuai.transform.localPosition = pos;
    }

    /// <summary>
    /// Resets the marker to the local origin before hiding it and its background, so the next show
    /// does not start at the last drag point.
    /// </summary>
    public void Hide_Skill1_Kuai()
    {
        _objSkill1_kuai.transform.localPosition = Vector3.zero;
        _objSkill1_kuai.SetActive(false);
        _objSkill1_bg.SetActive(false); 
    }

    public void Hide_Skill2_Kuai()
    {
        _objSkill2_kuai.transform.localPosition = Vector3.zero;
        _objSkill2_kuai.SetActive(false);
        _objSkill2_bg.SetActive(false);
    }

    public void Hide_Skill3_Kuai()
    {
        _objSkill3_kuai.transform.localPosition = Vector3.zero;
        _objSkill3_kuai.SetActive(false);
        _objSkill3_bg.SetActive(false);
    }

    /// <summary>
    /// Without the label, the call does nothing.
    /// </summary>
    public void SetLblSkillCancelColor(Color rgb)
    {
        if (null == _lblSkillCancel)
        {
            return;
        }
        _lblSkillCancel.color = rgb;
    }





/// <summary>
/// Writes the shared gold and Dim values into the labels at once, skipping the 5-per-frame
/// stepping. Later steps then start from these values and find nothing to do.
/// </summary>
public void Fix_GoldValue()
{
    _lblDimCount.text = UISingleton<BattleCtrl>.Instance._curDimCount.ToString();
    _lblGoldCount.text = UISingleton<BattleCtrl>.Instance._curGoldCount.ToString();
}
}
