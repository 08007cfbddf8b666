/*
 * The revive window's view, shown by ResurgenceCtrl after a death. Its exit and revive buttons
 * send named events that ResurgenceCtrl handles, and its OnUpdate runs ResurgenceCtrl's countdown
 * each frame. init fills the score, the kill count and the killer's name, and OnOpen sets a
 * mode-dependent title.
 */
using System;
using UnityEngine;

public class UIResurgenceView : UIWindowViewBase
{
    [SerializeField]
    private GameObject Btn_resurgence;

    [SerializeField]
    private UILabel lb_resurgence;

    [SerializeField]
    private GameObject Btn_exit;

    [SerializeField]
    private UILabel lb_name;

    [SerializeField]
    private UILabel lb_accident;

    [SerializeField]
    UILabel lb_score;

    [SerializeField]
    UILabel lb_car;

    [SerializeField]
    UILabel _lblTitle;

    protected override void OnGetBtnClick(GameObject go)
    {
        if (Btn_exit != null && go.name.Equals(Btn_exit.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIResurgenceView_Btn_exit");
        }
        else if (Btn_resurgence != null && go.name.Equals(Btn_resurgence.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIResurgenceView_Btn_resurgence");
        }
    }

    #region 表现层数据
    public void Setlb_resurgence(string str)
    {
        lb_resurgence.text = str;
    }

    /// <summary>
    /// ResurgenceCtrl always passes false, so the countdown revive is the only path unless
    /// something else turns the button on.
    /// </summary>
    public void BResurgence(bool boo)
    {
        if (boo)//复活位置未满
        {
            Btn_resurgence.SetActive(true);
        }
        else//复活位置已满
        {
           Btn_resurgence.SetActive(false);
        }
    }
    #endregion

	///<summary>
	///处理界面打开
	///</summary>
    protected override void OnOpen()
    {
        InitTitle();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        // This call drives the revive countdown, so it only advances while this view is updating.
        UISingleton<ResurgenceCtrl>.Instance.OnUpdate();
    }

    public void RefreshScore()
    {
        lb_score.text = UISingleton<BattleCtrl>.Instance.BattleInfo.score.ToString();
        lb_car.text = UISingleton<BattleCtrl>.Instance.BattleInfo.killcount.ToString();
    }

    /// <summary>
    /// Score is refreshed only when battle info exists. Both branches look up a car by id and read
    /// its username without a null check.
    /// </summary>
    public void init(int attacker,int userid)
    {
        if (UISingleton<BattleCtrl>.Instance.BattleInfo != null)
        {
            RefreshScore();
        }

        if (attacker == 0)//崖边死亡
        {
            lb_accident.gameObject.SetActive(true);
            lb_name.gameObject.SetActive(false);
            // The text names the dead player, found through userid, and says they died by
            // accident.
            lb_accident.text = CoreGame.Instance.GameLogicInstance.GetCar(userid).CarData.username + "意外死亡了";
        }
        else
        {
            lb_accident.gameObject.SetActive(false);
            lb_name.gameObject.SetActive(true);
            lb_name.text = CoreGame.Instance.GameLogicInstance.GetCar(attacker).CarData.username;
        }
    }

    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
    }

    /// <summary>
    /// Gold mode warns that wrecking other cars takes 20% of their gold; every other mode says each
    /// death costs 20% of the score. This reads GameMode, while ResurgenceCtrl reads LastGameMode.
    /// </summary>
    void InitTitle()
    {
        if (CoreGame.Instance.GameMode == battletype.BATTLETYPE_GOLDMODE)
        {
            _lblTitle.text = "撞毁其他车辆可抢夺20%金币";
        }
        else
        {
            _lblTitle.text = "每次死亡后扣除20%分数";
        }
    }
}
