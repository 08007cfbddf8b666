/*
 * Shows one achievement row and lets the player claim its reward. InitData must run first: it
 * stores the server record in _data, looks up the matching table row by id, and fills the title,
 * gold, diamond and progress widgets. It also switches the row between its claimable, unfinished
 * and claimed looks. OnClickReceiveBtn, wired in Start, then reads _data and the gold and diamond
 * labels that InitData filled, opens the reward panel, sends the claim request and sets _bDeal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZalviTix;


public class AchievementItem : MonoBehaviour
{
    #region public
    [SerializeField]
    public UIButton _btnReceiveBtn;
    #endregion
    #region private

    [SerializeField]
    private UILabel _lblTitleText;
    [SerializeField]
    private UILabel _lblSliderNum;
    [SerializeField]
    private UILabel _lblGoldCount;
    [SerializeField]
    private UILabel _lblDiamondCount;
    [SerializeField]
    private UISlider _slider;
    [SerializeField]
    private GameObject _objLingQu;
    [SerializeField]
    private GameObject _objWeiWanCheng;
    [SerializeField]
    private GameObject _objYiLingQu;
    [SerializeField]
    private GameObject _objEffectPoint;
    [SerializeField]
    private GameObject _objGotBg;
    [SerializeField]
    private GameObject _objGetBg;
    [SerializeField]
    private GameObject _objNoFinishBg;

    /// <summary>
    /// Set once a claim has been sent. Nothing in this class clears it, and InitData does not reset
    /// it, so each instance accepts at most one claim.
    /// </summary>
    private bool _bDeal;
    #endregion

    /// <summary>
    /// Server record from the last InitData call with non-null data. OnClickReceiveBtn reads it
    /// without a null check, so a click before InitData would fail.
    /// </summary>
    private s2c_achievementdata _data;

    /// <summary>
    /// 监听最终领取按钮
    /// </summary>
    void Start()
    {
        // Assigning onClick replaces any handler already on the button's listener rather than
        // adding another.
        UIEventListener.Get(_btnReceiveBtn.gameObject).onClick = OnClickReceiveBtn;
    }

    /// <summary>
    /// 点击领取按钮，打开奖励面板
    /// </summary>
    public void OnClickReceiveBtn(GameObject go)
    {
        // Unfinished and already-claimed records are ignored; any other state value goes on to the
        // _bDeal check.
        if (_data.state == (int)LuckyWheeData_State.LuckyWheeData_State_NOT_FINISH)
            return;
        if (_data.state == (int)LuckyWheeData_State.LuckyWheeData_State_GOT_ITEM)
            return;
        if(_bDeal)
        {
            return;//因为生成的文字有延迟
        }

        // The table row only decides whether gold and diamond are included. The amounts themselves
        // are parsed back from the labels InitData filled, so those labels must still hold plain
        // integers.
        AchiData itemData  = SingletonTable<AchiDataManager>.Instance.GetItem(_data.id);
        if (itemData == null) return;

        int goldCount = itemData.gold;
        int diamondCount = itemData.diamond;

        List<attleAwardData> rewardDate = new List<attleAwardData>();
        if (goldCount > 0) 
        {
            attleAwardData awarddata = new attleAwardData();
            awarddata.titlename = "金币";
            awarddata.spritename = "5";
            awarddata.num = int.Parse(_lblGoldCount.text);
            rewardDate.Add(awarddata);
            UmengAnalytics.GetGold("成就获得金币", awarddata.num);
            UmengAnalytics.SetTaskGoldOutput("成就", itemData.name, awarddata.num);
        }
        if (diamondCount > 0) 
        {
            attleAwardData awarddata = new attleAwardData();
            awarddata.titlename = "钻石";
            awarddata.spritename = "4";
            awarddata.num = int.Parse(_lblDiamondCount.text);
            rewardDate.Add(awarddata);
            UmengAnalytics.GetGem("成就获得钻石", awarddata.num);
            UmengAnalytics.SetTaskGemOutput("成就", itemData.name, "完成", awarddata.num, "成就");
        }
        // BReward is set before OpenLuckyReward gets the list built above; the list is empty when
        // the row has neither gold nor diamond.
        UISingleton<BattleRewardCtrl>.Instance.BReward = true;
        UISingleton<BattleRewardCtrl>.Instance.OpenLuckyReward(rewardDate);

        //请求领取成就
        NetRequest.Send_ReciveAchi_Msg(_data.id);

        // 点击后显示领取完毕，避免重复点击
        _bDeal = true;
        ReYunAnalytics.SetTaskParticipation("成就", itemData.name, 1);
    }

    /// <summary>
    /// 初始化数据 设置控件内容
    /// </summary>
    public void InitData(s2c_achievementdata data)
    {
        if (data == null) return;
        _data = data;
        AchiData itemData = SingletonTable<AchiDataManager>.Instance.GetItem(data.id);
        if (itemData == null)
        {
            // Returning here leaves _data set, but the widgets keep whatever an earlier call put
            // in them.
            ClientLog.Instance.LogError("itemdata is null ................ Id =" + data.id);
            return;
        }

        //成就名框
        if (null != _lblTitleText)
        {
            _lblTitleText.text = itemData.name;
        }
        //金币数量
        if (null != _lblGoldCount)
        {
            _lblGoldCount.text = itemData.gold.ToString();
        }
        //钻石数量
        if (null != _lblDiamondCount)
        {
            _lblDiamondCount.text = itemData.diamond.ToString();
        }

        //滚动条中右/
        int achiCount = data.count;
        // finish must hold at least two comma-separated fields with an integer second field (the
        // target count), or the indexing or int.Parse throws.
        string[] strFinish = itemData.finish.Split(',');
        int itemcount = int.Parse(strFinish[1]);
        if (null != _lblSliderNum)
        {
            // Progress is capped at the target for display: a count of 7 against a target of 5
            // shows 5/5, while 3 shows 3/5.
            if (achiCount > itemcount)
            {
                achiCount = itemcount;
            }
            _lblSliderNum.text = achiCount.ToString() + "/" + itemcount.ToString();
        }

        //滚动条
        if (null != _slider)
        {
            // Float division gives the fill fraction, e.g. 3 of 5 gives 0.6.
            _slider.value = (float)achiCount / (float)itemcount;
        }

        // Each known state turns on exactly one status object and one background. A state value
        // matching none of the three leaves all six objects as they were.
        if (null != _objLingQu && null != _objWeiWanCheng)
        {
            if (_data.state == (int)LuckyWheeData_State.LuckyWheeData_State_GETED_NOT_GOT)
            {
                _objLingQu.SetActive(true);
                _objWeiWanCheng.SetActive(false);
                _objYiLingQu.SetActive(false);
                _objGotBg.SetActive(false);
                _objGetBg.SetActive(true);
                _objNoFinishBg.SetActive(false);
            }
            else if (_data.state == (int)LuckyWheeData_State.LuckyWheeData_State_NOT_FINISH)
            {
                _objLingQu.SetActive(false);
                _objWeiWanCheng.SetActive(true);
                _objYiLingQu.SetActive(false);
                _objGotBg.SetActive(false);
                _objGetBg.SetActive(false);
                _objNoFinishBg.SetActive(true);
            }
            else if (_data.state == (int)LuckyWheeData_State.LuckyWheeData_State_GOT_ITEM)
            {
                _objYiLingQu.SetActive(true);
                _objLingQu.SetActive(false);
                _objWeiWanCheng.SetActive(false);
                _objGotBg.SetActive(true);
                _objGetBg.SetActive(false);
                _objNoFinishBg.SetActive(false);
            }
        }
    }
}
