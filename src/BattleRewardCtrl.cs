/*
 * Turns server reward messages (battle result, exchange, general) or a ready list into a row of
 * award cards in one shared reward window, and animates each card rising and flipping open. A
 * public entry method stores the input, sets _type and either opens the window or, if
 * m_BattleRewardView already exists, fills it at once. When the window's GameObject arrives in
 * GetUIWindowViewBase, _type picks the Init method to run. Each Init method maps reward entries to
 * attleAwardData and passes them to InitItem, which reuses or clones GameOverAwardItem cards and
 * staggers their reveals. Button events reach the controller through UIDispatcher listeners added
 * in the constructor and removed in Dispose.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class BattleRewardCtrl : UISingleton<BattleRewardCtrl>, ISystemCtrl
{
	/// <summary>
	/// Item id of the last car reward met while building a list; zero means none. GameOverConfirm
	/// shows that car when it is nonzero. Only BeforeOnDestroy sets it back to zero, so a value
	/// from an earlier list stays until then.
	/// </summary>
	int m_CarId = 0;
	/// <summary>
	/// Cards used by the current list, in display order. InitItem clears and refills it, and
	/// OnClickOkBtn walks it.
	/// </summary>
	private List<GameOverAwardItem> _awardItems = new List<GameOverAwardItem>();
    /// <summary>
    /// Null until the window has loaded. Every open method tests it to choose between opening the
    /// window and filling the existing view directly.
    /// </summary>
    public UIBattleRewardView m_BattleRewardView;
    public bool BReward = false;
    /// <summary>
    /// Picks both the button label in GetUIWindowViewBase and the exit path in GameOverExit, with
    /// career mode handled apart from every other type.
    /// </summary>
    private battletype m_battletype;
    /// <summary>
    /// Stored by SetbattleRewardData and read by InitData and GeteRewardNum.
    /// </summary>
    private ZalviTix.s2c_battlereward cBattlereward;
    private int rank;
    /// <summary>
    /// Ready-made list for the lucky path; InitLuckyViewData shows it unchanged, with no table
    /// lookups.
    /// </summary>
    private List<attleAwardData> attleAwardDatas;

    private ZalviTix.s2c_exchangereward cExchangereward;

    private ZalviTix.s2c_general_reward cGeneralReward;
    /// <summary>
    /// Records which kind of reward is waiting, so the load callback knows which Init method to
    /// run.
    /// </summary>
    public enum RewardType
    {
        TeamRank,
        BattleReward,
        LuckyReward,
        ExchangeReward,
        GeneralReward
    }

    /// <summary>
    /// Pool of every card created so far. Cards beyond the current list are hidden rather than
    /// destroyed, so the pool only grows until BeforeOnDestroy clears it.
    /// </summary>
    private List<GameOverAwardItem> ItemList = new List<GameOverAwardItem>();
    private RewardType _type;
	/// <summary>
	/// Registers the three button handlers of the reward view. Dispose removes the same three name
	/// and handler pairs.
	/// </summary>
	public BattleRewardCtrl()
    {
        DispatcherBase<UIDispatcher, System.Object[], string>.Instance.AddEventLisntener("UIBattleRewardView_Btn_exit", new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(this.GameOverExit));
        DispatcherBase<UIDispatcher, System.Object[], string>.Instance.AddEventLisntener("UIBattleRewardView_Btn_confirm", new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(this.GameOverConfirm));
        DispatcherBase<UIDispatcher, System.Object[], string>.Instance.AddEventLisntener("UIBattleRewardView_Btn_luckexit", new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(this.GameOverLuckexit));
    }

    /// <summary>
    /// Closes the window, then lets the material shop, sign-in and UIZhongQiu views refresh, each
    /// only if that view currently exists. Currency counts are refreshed last so they include the
    /// reward.
    /// </summary>
    void GameOverLuckexit(System.Object[] p)
    {
        BReward = false;
        m_BattleRewardView.CloseSecondLevelUI();
        if (UISingleton<MaterialShopCtrl>.Instance.m_UIMaterialShopView != null)
        {
            UISingleton<MaterialShopCtrl>.Instance.LuckyPlayFinish();
        }
        if (UISingleton<UISignCtrl>.Instance.m_UISignView!=null)
        {
            UISingleton<UISignCtrl>.Instance.m_UISignView.SetData();
        }
        if (UISingleton<UIZhongQiuCtrl>.Instance.m_UIZhongQiuView != null)
        {
            UISingleton<UIZhongQiuCtrl>.Instance.m_UIZhongQiuView.SetData();
        }
        UISingleton<CurrencyResCtrl>.Instance.RefreshNum();

    }

    /// <summary>
    /// Runs OpenBattleRewardView again with the stored battle type. With the view still alive, this
    /// calls InitData again on the same stored message. Afterwards it shows the car reward, if one
    /// was found.
    /// </summary>
    void GameOverConfirm(System.Object[] p)
    {
        OpenBattleRewardView(m_battletype);
		if(m_CarId != 0)
		{
			UISingleton<CarShowCtrl>.Instance.OnShowCar(m_CarId);
		}
    }

    /// <summary>
    /// Career mode leaves the battle for the local player. Any other battle type moves on to the
    /// game-over view instead.
    /// </summary>
    void GameOverExit(System.Object[] p)
    {
		m_BattleRewardView.CloseSecondLevelUI();
		if(m_battletype == battletype.BATTLETYPE_CareerMode)
        {
			CoreGame.Instance.ExitBattle(CoreGame.Instance.ClientPlayerInstance.playerID);
        }
        else
        {
			UISingleton<GameOverCtrl>.Instance.OpenGameoverView();
        }
    }
	
	public override void Dispose()
    {
        base.Dispose();
		
        DispatcherBase<UIDispatcher, System.Object[], string>.Instance.RemoveEventListener("UIBattleRewardView_Btn_exit", new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(this.GameOverExit));
        DispatcherBase<UIDispatcher, System.Object[], string>.Instance.RemoveEventListener("UIBattleRewardView_Btn_confirm", new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(this.GameOverConfirm));
        DispatcherBase<UIDispatcher, System.Object[], string>.Instance.RemoveEventListener("UIBattleRewardView_Btn_luckexit", new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(this.GameOverLuckexit));
	}

    // 实现UI加载接口
    public void OpenView(UIASSETS_ID type)
    {
		// Passes GetUIWindowViewBase as the callback that receives the loaded window object.
		UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }


    //得到UI获取UIView
    public void GetUIWindowViewBase(GameObject obj)
    {
        // Keeps the view component, then fills it according to the pending _type. A fresh window
        // therefore shows whichever reward was set last before loading finished.
        m_BattleRewardView = obj.GetComponent<UIBattleRewardView>();
        if (_type == RewardType.TeamRank)
        {
            m_BattleRewardView.initTeam(rank);
        }
        else if (_type == RewardType.BattleReward)
        {
            InitData();
        }
        else if (_type == RewardType.LuckyReward)
        {
            InitLuckyViewData();
        }
        else if (_type == RewardType.ExchangeReward)
        {
            InitExchangeReward();
        }
        else if (_type == RewardType.GeneralReward)
        {
            InitGemeralReward();
        }
        // Career mode gets one button label and every other battle type the other, matching the
        // two exits that GameOverExit chooses between.
        if (m_battletype == battletype.BATTLETYPE_CareerMode)
        {
            m_BattleRewardView.Setlb_BtnName("返回");
        }
        else
        {
            m_BattleRewardView.Setlb_BtnName("继续");
        }
       
    }
    /// <summary>
    /// Only stores the message. It must be called before OpenBattleRewardView; otherwise InitData
    /// finds it null and moves on to the game-over view.
    /// </summary>
    public void SetbattleRewardData(ZalviTix.s2c_battlereward _cBattlereward)
    {
        cBattlereward = _cBattlereward;
    }
    public void OpenBattleRewardView(battletype _battletype)
    {
        // The stored type has to be set before the window opens, because the load callback reads
        // it.
        m_battletype = _battletype;
        _type = RewardType.BattleReward;
        if (m_BattleRewardView == null)
        {
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIBattleRewardView);
        }
        else
        {
            InitData();
        }
    }


    /// <summary>
    /// Shows the team-rank layout with the given rank, either at once or once the window loads.
    /// </summary>
    public void OpenBattleTeamRank(int _rank, battletype _battletype)
    {
        rank = _rank;
        m_battletype = _battletype;
        _type = RewardType.TeamRank;
        if (m_BattleRewardView == null)
        {
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIBattleRewardView);
        }
        else
        {
            m_BattleRewardView.initTeam(rank);
        }
    }
    /// <summary>
    /// Maps the stored battle message to cards by entry type. Entries that need a table row are
    /// dropped when the row is missing, and entries whose type value is not handled below are
    /// dropped too.
    /// </summary>
    public void InitData()
    {
        // With no message, no cards are shown; the window closes and the game-over view opens in
        // its place.
        if (cBattlereward == null)
        {
            m_BattleRewardView.CloseSecondLevelUI();
            UISingleton<GameOverCtrl>.Instance.OpenGameoverView();
            return;
        }
        m_BattleRewardView.initView(cBattlereward);
        List<attleAwardData> awardDatas = new List<attleAwardData>();
        for (int i = 0; i < cBattlereward.rewards.Length; i++)
        {
            // Type 2: a zero amount is left out of the display, but the analytics call below still
            // records it.
            if (cBattlereward.rewards[i].type == 2)
            {
                attleAwardData data = new attleAwardData();
                data.titlename = "钻石";
                data.spritename = "4";
                data.num = cBattlereward.rewards[i].itemnum;
                if (cBattlereward.rewards[i].itemnum != 0)
                {
                    awardDatas.Add(data);
                }
                UmengAnalytics.GetGem("战斗结算获得钻石", data.num);
            }
            else if (cBattlereward.rewards[i].type == 9)
            {
                // Type 9: the label shows the level bonus from the player's current level row. For
                // example, addgold 20 gives "等级加成20%". With no row for that level, the entry is
                // dropped.
                UserLevelData addata = SingletonTable<UserLevelConfigManager>.Instance.GetItem(CoreGame.Instance.ClientPlayerInstance.level);
                if (addata != null)
                {
                    attleAwardData data = new attleAwardData();
                    data.titlename = "金币";
                    data.spritename = "jibijiaceng";
                    data.num = cBattlereward.rewards[i].itemnum;
                    data.add = "等级加成" + addata.addgold + "%";
                    awardDatas.Add(data);
                    UmengAnalytics.GetGold("战斗结算等级加成获得钻石", data.num);
                }

            }
            else if (cBattlereward.rewards[i].type == 10)
            {
                // Type 10: the bonus comes from the row for the player's current season value.
                Fractionposition fractiondata = SingletonTable<FractionpositionManager>.Instance.GetItem(CoreGame.Instance.ClientPlayerInstance.thisSeasonDuan);

                if (fractiondata != null)
                {
                    attleAwardData data = new attleAwardData();
                    data.titlename = "金币";
                    data.spritename = "5";
                    data.num = cBattlereward.rewards[i].itemnum;
                    // rewardGold is a string parsed as a float and scaled by 100, so "0.5" shows
                    // as 50%. float.Parse uses the current culture and throws on text it cannot
                    // read.
                    data.add = "段位加成" + float.Parse(fractiondata.rewardGold) * 100 + "%";
                    awardDatas.Add(data);
                    UmengAnalytics.GetGold("战斗结算段位加成获得钻石", data.num);
                }

            }
            else if (cBattlereward.rewards[i].type == 3)
            {
                // Type 3 shows the material's name and icon with the count fixed at 1, whatever
                // itemnum says. Type 4 below is handled the same way.
                MaterialData materdata = SingletonTable<MaterialDataManager>.Instance.GetItem(cBattlereward.rewards[i].itemid);
                if (materdata != null)
                {
                    attleAwardData data = new attleAwardData();
                    data.titlename = materdata.name;
                    data.spritename = materdata.icon;
                    data.num = 1;
                    awardDatas.Add(data);
                }

            }
            else if (cBattlereward.rewards[i].type == 4)
            {
                MaterialData materdata = SingletonTable<MaterialDataManager>.Instance.GetItem(cBattlereward.rewards[i].itemid);
                if (materdata != null)
                {

                    attleAwardData data = new attleAwardData();
                    data.titlename = materdata.name;
                    data.spritename = materdata.icon;
                    data.num = 1;
                    awardDatas.Add(data);
                }

            }
            else if (cBattlereward.rewards[i].type == 8)
            {
                attleAwardData data = new attleAwardData();
                data.titlename = "徽章";
                data.spritename = "6";
                data.num = cBattlereward.rewards[i].itemnum;
                // Type 8: the win-streak bonus is looked up in the same message.
                int _vicnum = GeteRewardNum(eRewardType.eRewardCupByWin);
                // A negative amount gets the loss label and stays unchanged. Otherwise a nonzero
                // bonus is added: itemnum 10 with bonus 3 shows 13 and "连胜奖励+3".
                if (cBattlereward.rewards[i].itemnum < 0)
                {
                    data.add = "失败扣除";
                }

                else if (_vicnum != 0)
                {
                    data.num = cBattlereward.rewards[i].itemnum + _vicnum;
                    data.add = "连胜奖励+" + _vicnum;
                }
                // The card is kept only when itemnum plus the bonus is nonzero. For example, -3
                // with a bonus of 3 is dropped, while -5 with no bonus shows -5.
                if (cBattlereward.rewards[i].itemnum + _vicnum != 0)
                {
                    awardDatas.Add(data);
                }
            }
            else if (cBattlereward.rewards[i].type == 1)
            {
                // Type 1 is always added, even when its amount is zero.
                attleAwardData data = new attleAwardData();
                data.titlename = "金币";
                data.spritename = "5";
                data.num = cBattlereward.rewards[i].itemnum;
                awardDatas.Add(data);
            }
            else if (cBattlereward.rewards[i].type == 5)
            {
                // Type 5 takes its count from itemnum here, while the exchange and general paths
                // fix it at 1.
                FittingData fittingdata = SingletonTable<FittingDataManager>.Instance.GetItem(cBattlereward.rewards[i].itemid);
                if (fittingdata != null)
                {
                    attleAwardData data = new attleAwardData();
                    data.titlename = fittingdata.name;
                    data.spritename = fittingdata.icon;
                    data.num = cBattlereward.rewards[i].itemnum;
                    awardDatas.Add(data);
                }

            }
            else if (cBattlereward.rewards[i].type == 6)
            {
                // Type 6 records the car id. If several cars are present, the last one wins. Here
                // the card uses the car's UIItemIcon.
                BumperCarAttribute carAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(cBattlereward.rewards[i].itemid);
                if (carAttribute != null)
                {
					m_CarId = cBattlereward.rewards[i].itemid;
                    attleAwardData data = new attleAwardData();
                    data.titlename = carAttribute.name;
                    data.spritename = carAttribute.UIItemIcon;
                    data.num = cBattlereward.rewards[i].itemnum;
                    awardDatas.Add(data);
                }

            }
		}
        InitItem(awardDatas);
    }
    /// <summary>
    /// Returns the itemnum of the first entry whose type equals the enum value, or 0 if none does.
    /// cBattlereward must be non-null, because the array is read without a check.
    /// </summary>
    public int GeteRewardNum(eRewardType _eRewardType)
    {
        for (int i = 0; i < cBattlereward.rewards.Length; i++)
        {
            if (cBattlereward.rewards[i].type == (int)_eRewardType)
            {
                return cBattlereward.rewards[i].itemnum;
            }
        }
        return 0;
    }


    /// <summary>
    /// Shows a list built elsewhere, using the lucky layout.
    /// </summary>
    public void OpenLuckyReward(List<attleAwardData> _attleAwardDatas)
    {
        attleAwardDatas = _attleAwardDatas;
        _type = RewardType.LuckyReward;

        if (m_BattleRewardView == null)
        {
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIBattleRewardView);
        }
        else
        {
            InitLuckyViewData();
        }
    }



    public void InitLuckyViewData()
    {

        // With no list stored, the view is left as it is.
        if (attleAwardDatas == null)
            return;
        m_BattleRewardView.InitLuckyView();
        InitItem(attleAwardDatas);
    }




    /// <summary>
    /// Drops the stored inputs so a later open does not show stale rewards. cGeneralReward,
    /// m_CarId, _type and the view reference keep their values.
    /// </summary>
    public void UnloadData()
    {
        attleAwardDatas = null;
        rank = 0;
        cBattlereward = null;
        cExchangereward = null;
    }


    /// <summary>
    /// Unlike the battle path, this stores the message and opens the view in a single call.
    /// </summary>
    public void SetExchangeRewardData(ZalviTix.s2c_exchangereward _cExchangereward)
    {
        cExchangereward = _cExchangereward;
        _type = RewardType.ExchangeReward;

        if (m_BattleRewardView == null)
        {
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIBattleRewardView);
        }
        else
        {
            InitExchangeReward();
        }
    }


    public void InitExchangeReward()
    {
        // A missing message, a missing array or an empty array returns before the view is touched,
        // so a newly loaded window stays unfilled.
        if (cExchangereward == null)
            return;
        if (cExchangereward.rewards == null)
            return;
        if (cExchangereward.rewards.Length == 0)
            return;
        // Exchange rewards reuse the lucky layout.
        m_BattleRewardView.InitLuckyView();
        List<attleAwardData> awardDatas = new List<attleAwardData>();

        for (int i = 0; i < cExchangereward.rewards.Length; i++)
        {
            if (cExchangereward.rewards[i].type == 1)
            {
                attleAwardData data = new attleAwardData();
                data.titlename = "金币";
                data.spritename = "5";
                data.num = cExchangereward.rewards[i].itemnum;
                awardDatas.Add(data);
            }
            else if (cExchangereward.rewards[i].type == 2)
            {
                attleAwardData data = new attleAwardData();
                data.titlename = "钻石";
                data.spritename = "4";
                data.num = cExchangereward.rewards[i].itemnum;
                awardDatas.Add(data);
            }
            else if (cExchangereward.rewards[i].type == 3)
            {
                // Materials take their count from itemnum here, unlike the battle path, which
                // fixes it at 1.
                MaterialData materdata = SingletonTable<MaterialDataManager>.Instance.GetItem(cExchangereward.rewards[i].itemid);
                if (materdata != null)
                {
                    attleAwardData data = new attleAwardData();
                    data.titlename = materdata.name;
                    data.spritename = materdata.icon;
                    data.num = cExchangereward.rewards[i].itemnum;
                    awardDatas.Add(data);
                }

            }
            else if (cExchangereward.rewards[i].type == 4)
            {
                MaterialData materdata = SingletonTable<MaterialDataManager>.Instance.GetItem(cExchangereward.rewards[i].itemid);
                if (materdata != null)
                {
                    attleAwardData data = new attleAwardData();
                    data.titlename = materdata.name;
                    data.spritename = materdata.icon;
                    data.num = cExchangereward.rewards[i].itemnum;
                    awardDatas.Add(data);
                }
            }
            else if (cExchangereward.rewards[i].type == 5)
            {
                // A fitting always shows a count of 1 on this path.
                FittingData fittingdata = SingletonTable<FittingDataManager>.Instance.GetItem(cExchangereward.rewards[i].itemid);
                if (fittingdata != null)
                {
                    attleAwardData data = new attleAwardData();
                    data.titlename = fittingdata.name;
                    data.spritename = fittingdata.icon;
                    data.num = 1;
                    awardDatas.Add(data);
                }

            }
            else if (cExchangereward.rewards[i].type == 6)
            {
                // Car cards on this path use the car's icon field, not UIItemIcon, and still
                // record m_CarId.
                BumperCarAttribute carAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(cExchangereward.rewards[i].itemid);
                if (carAttribute != null)
                {
					m_CarId = cExchangereward.rewards[i].itemid;
                    attleAwardData data = new attleAwardData();
                    data.titlename = carAttribute.name;
                    data.spritename = carAttribute.icon;
                    data.num = 1;
                    awardDatas.Add(data);
                }
            }
        }
        InitItem(awardDatas);
    }

    /// <summary>
    /// Ignored while the mail view is open. Nothing is stored in that case, so the reward is not
    /// shown later either.
    /// </summary>
    public void GemeralReward(ZalviTix.s2c_general_reward _cGeneralReward)
    {
        if (UISingleton<MailCtrl>.Instance.m_UIMailView != null)
            return;
        cGeneralReward = _cGeneralReward;

        _type = RewardType.GeneralReward;
        if (m_BattleRewardView == null)
        {
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIBattleRewardView);
        }
        else
        {
            InitGemeralReward();
        }
    }

    /// <summary>
    /// Uses the same mapping and empty-input guards as InitExchangeReward, except that car cards
    /// use UIItemIcon.
    /// </summary>
    public void InitGemeralReward()
    {
        if (cGeneralReward == null)
            return;
        if (cGeneralReward.rewards == null)
            return;
        if (cGeneralReward.rewards.Length == 0)
            return;
        m_BattleRewardView.InitLuckyView();
        List<attleAwardData> awardDatas = new List<attleAwardData>();

        for (int i = 0; i < cGeneralReward.rewards.Length; i++)
        {
            if (cGeneralReward.rewards[i].type == 1)
            {
                attleAwardData data = new attleAwardData();
                data.titlename = "金币";
                data.spritename = "5";
                data.num = cGeneralReward.rewards[i].itemnum;
                awardDatas.Add(data);
            }
            else if (cGeneralReward.rewards[i].type == 2)
            {
                attleAwardData data = new attleAwardData();
                data.titlename = "钻石";
                data.spritename = "4";
                data.num = cGeneralReward.rewards[i].itemnum;
                awardDatas.Add(data);
            }
            else if (cGeneralReward.rewards[i].type == 3)
            {
                MaterialData materdata = SingletonTable<MaterialDataManager>.Instance.GetItem(cGeneralReward.rewards[i].itemid);
                if (materdata != null)
                {
                    attleAwardData data = new attleAwardData();
                    data.titlename = materdata.name;
                    data.spritename = materdata.icon;
                    data.num = cGeneralReward.rewards[i].itemnum;
                    awardDatas.Add(data);
                }

            }
            else if (cGeneralReward.rewards[i].type == 4)
            {
                MaterialData materdata = SingletonTable<MaterialDataManager>.Instance.GetItem(cGeneralReward.rewards[i].itemid);
                if (materdata != null)
                {
                    attleAwardData data = new attleAwardData();
                    data.titlename = materdata.name;
                    data.spritename = materdata.icon;
                    data.num = cGeneralReward.rewards[i].itemnum;
                    awardDatas.Add(data);
                }
            }
            else if (cGeneralReward.rewards[i].type == 5)
            {
                FittingData fittingdata = SingletonTable<FittingDataManager>.Instance.GetItem(cGeneralReward.rewards[i].itemid);
                if (fittingdata != null)
                {
                    attleAwardData data = new attleAwardData();
                    data.titlename = fittingdata.name;
                    data.spritename = fittingdata.icon;
                    data.num = 1;
                    awardDatas.Add(data);
                }

            }
            else if (cGeneralReward.rewards[i].type == 6)
            {
                BumperCarAttribute carAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(cGeneralReward.rewards[i].itemid);
                if (carAttribute != null)
                {
					m_CarId = cGeneralReward.rewards[i].itemid;
                    attleAwardData data = new attleAwardData();
                    data.titlename = carAttribute.name;
                    data.spritename = carAttribute.UIItemIcon;
                    data.num = 1;
                    awardDatas.Add(data);
                }
            }
        }
        InitItem(awardDatas);
    }


    /// <summary>
    /// Fills cards from the pool and clones the template only for entries beyond the pool size. For
    /// example, a pool of 5 with 3 entries reuses 3 and hides 2; a pool of 2 with 4 entries reuses
    /// 2, clones 2 and leaves the pool at 4. When the pool is nonempty, _datas must be non-null,
    /// because its Count is read first.
    /// </summary>
    public void InitItem(List<attleAwardData> _datas)
    {
		_awardItems.Clear();
		
        if (ItemList != null && ItemList.Count > 0)
        {
            if (_datas.Count < ItemList.Count)
            {

                for (int i = 0; i < _datas.Count; i++)
                {
                    ItemList[i].gameObject.SetActive(true);
                    ItemList[i].Init(_datas[i]);
                    _awardItems.Add(ItemList[i]);
                }
                for (int k = _datas.Count; k < ItemList.Count; k++)
                {
                    ItemList[k].gameObject.SetActive(false);
                }
            }
            else if (_datas.Count == ItemList.Count)
            {
                for (int i = 0; i < _datas.Count; i++)
                {
                    ItemList[i].gameObject.SetActive(true);
                    ItemList[i].Init(_datas[i]);
                    _awardItems.Add(ItemList[i]);
                }
            }
            else if (_datas.Count > ItemList.Count)
            {
                for (int i = 0; i < ItemList.Count; i++)
                {
                    ItemList[i].gameObject.SetActive(true);
                    ItemList[i].Init(_datas[i]);
                    _awardItems.Add(ItemList[i]);
                }
                for (int i = ItemList.Count; i < _datas.Count; i++)
                {
                    // A new card is a clone of the view's template, parented under the grid with
                    // its local transform reset so the grid can place it.
                    GameObject item = GameObject.Instantiate(m_BattleRewardView.SP_AwardItem);
                    item.transform.parent = m_BattleRewardView.grid.transform;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localEulerAngles = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                    item.SetActive(true);
                    GameOverAwardItem gameoveritem = item.GetComponent<GameOverAwardItem>();
                    gameoveritem.Init(_datas[i]);

                    _awardItems.Add(gameoveritem);
                    ItemList.Add(gameoveritem);
                }
            }
        }
        else if (_datas != null && _datas.Count > 0)
        {
            for (int i = 0; i < _datas.Count; i++)
            {
                GameObject item = GameObject.Instantiate(m_BattleRewardView.SP_AwardItem);
                item.transform.parent = m_BattleRewardView.grid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.SetActive(true);
                GameOverAwardItem gameoveritem = item.GetComponent<GameOverAwardItem>();
                gameoveritem.Init(_datas[i]);
                _awardItems.Add(gameoveritem);
                ItemList.Add(gameoveritem);
            }
        }
        // The grid sets each card's resting place, then is switched off so it leaves those
        // positions alone while InitPos and the tweens move the cards.
        m_BattleRewardView.grid.Reposition();
        m_BattleRewardView.grid.enabled = false;

        // Only the last card gets the finish flag, so only its reveal reports the end of the
        // sequence to the view.
        for (int i = 0; i < _awardItems.Count; i++)
        {
            if (i == _awardItems.Count - 1)
            {
                _awardItems[i].InitPos(i,true);

            }
            else
            {
                _awardItems[i].InitPos(i);
            }
        }



    }
    /// <summary>
    /// Resets the car id and empties the pool, so the next InitItem clones new cards instead of
    /// reusing old ones.
    /// </summary>
    public void BeforeOnDestroy()
    {
		m_CarId = 0;
		
        if (ItemList != null && ItemList.Count > 0)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                GameObject.Destroy(ItemList[i]);
            }
            ItemList.Clear();
        }

    }



    /// <summary>
    /// Skips the animation: every card in use jumps to its revealed state, and its click flag makes
    /// any later scheduled PlayAnimation return at once.
    /// </summary>
    public void OnClickOkBtn()
    {
        if (_awardItems == null)
            return;
        for (int i = 0; i < _awardItems.Count; i++)
        {
            _awardItems[i].SetPos();
        }
    }


}

/// <summary>
/// One award card. Init hides its content behind the mask, InitPos moves it down and turns it
/// around before scheduling PlayAnimation, PlayAnimation raises and turns it and then shows the
/// content, and SetPos jumps straight to the end.
/// </summary>
public class GameOverAwardItem : MonoBehaviour
{

    [SerializeField]
    private UISprite AwardSpriteItem;
    [SerializeField]
    private UILabel lblnum;
    [SerializeField]
    private UILabel lb_title;
    [SerializeField]
    private UILabel lblname;
    [SerializeField]
    private GameObject mask;
    [SerializeField]
    private GameObject item;
    [SerializeField]
    private GameObject effect;
    /// <summary>
    /// True only for the last card, which tells the view when its reveal is done.
    /// </summary>
    bool finish = false;

    /// <summary>
    /// Both inner tangents equal the slope of 1 between (0,0) and (1,1), so this curve is a
    /// straight line and gives linear easing.
    /// </summary>
    AnimationCurve curve = new AnimationCurve(
                                              new[] {
        new Keyframe(0.0f, 0.0f, 0,1),
        new Keyframe(1f, 1f, 1, 0)}
    );

    /// <summary>
    /// Resting y that the grid assigned, recorded before the card is pushed down.
    /// </summary>
    float po_y;
    /// <summary>
    /// Seconds for the rise; DisappearTimeR is the seconds for the turn. Both also set the stagger
    /// between cards.
    /// </summary>
    float DisappearTime = 0.3f;
    float DisappearTimeR = 0.2f;

    attleAwardData _data;
    bool _bclick = false;
    /// <summary>
    /// Hides the content and shows the mask until the reveal. The title label is hidden only when
    /// there is no bonus text; the reveal turns it on when there is.
    /// </summary>
    public void Init(attleAwardData data)
    {
        _data = data;

        if (_data.add == null)
            lb_title.gameObject.SetActive(false);

        item.SetActive(false);

        mask.SetActive(true);


    }

    public void InitPos(int index, bool bfinish = false)
    {
        finish = bfinish;
        // The resting y must be read before the card is moved down 1000 units, because
        // PlayAnimation tweens back to it.
        po_y = gameObject.transform.localPosition.y;
        gameObject.transform.localPosition = new Vector3(
            gameObject.transform.localPosition.x,
            gameObject.transform.localPosition.y - 1000,
            gameObject.transform.localPosition.z);
        // A 180-degree yaw shows the back of the card until the turn tween brings it back to zero.
        gameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
        // Starts are staggered by index × (0.3 + 0.2 + 0.2) = 0.7 s, so card 3 begins after 2.1 s.
        // Invoke finds the method by its exact name.
        Invoke("PlayAnimation", index * (DisappearTime + DisappearTimeR + 0.2f));
    }
    /// <summary>
    /// Builds paused tweens that are not auto-killed, then starts them with DOPlayForward. The turn
    /// is created inside the rise's completion, and the content is shown inside the turn's
    /// completion. The click flag is checked only here, so a click during a tween is handled by
    /// SetPos pausing it.
    /// </summary>
    public void PlayAnimation()
    {
        if (_bclick)
            return;

        gameObject.transform.DOLocalMoveY(po_y, DisappearTime).SetAutoKill(false).SetEase(curve).Pause().OnComplete(delegate
        {
            transform.DOLocalRotate(Vector3.zero, DisappearTimeR).SetAutoKill(false).SetEase(curve).Pause().OnComplete(delegate
            {
                if (_data != null)
                {
                    item.SetActive(true);
                    mask.SetActive(false);
                    AwardSpriteItem.spriteName = _data.spritename;
                    // Resizes the sprite to its source size once the icon name has been set.
                    AwardSpriteItem.MakePixelPerfect();
                    if (_data.add != null)
                    {
                        lb_title.gameObject.SetActive(true);
                        lb_title.text = _data.add;
                    }
                    // A zero amount hides the name label; otherwise the name and "X" plus the
                    // count are shown.
                    if (_data.num == 0)
                    {
                        lblname.gameObject.SetActive(false);
                    }
                    else
                    {
                        lblname.text = _data.titlename;
                        lblnum.text = "X" + _data.num;
                    }
                    effect.SetActive(true);
                    if (finish)
                    {
                        // The last card reports to the controller's current view that the sequence
                        // has finished.
                        UISingleton<BattleRewardCtrl>.Instance.m_BattleRewardView.Setluckyfinish(true);
                    }
                }
            });
            transform.DOPlayForward();
            
        });
        gameObject.transform.DOPlayForward();

    }


    /// <summary>
    /// Marks the card as clicked, pauses its tweens and snaps it to y 0 with no rotation, then
    /// shows the same content the reveal would. Note that it uses y 0, not the recorded po_y.
    /// </summary>
    public void SetPos()
    {
        _bclick = true;
        gameObject.transform.DOPause();
        gameObject.transform.localPosition = new Vector3(
    gameObject.transform.localPosition.x,
    0,
    gameObject.transform.localPosition.z);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        if (_data != null)
        {
            item.SetActive(true);
            mask.SetActive(false);
            AwardSpriteItem.spriteName = _data.spritename;
            if (_data.add != null)
            {
                lb_title.gameObject.SetActive(true);
                lb_title.text = _data.add;
            }
            if (_data.num == 0)
            {
                lblname.gameObject.SetActive(false);
            }
            else
            {
                lblname.text = _data.titlename;
                lblnum.text = "X" + _data.num;
            }
            effect.SetActive(true);
            if (finish)
            {
                UISingleton<BattleRewardCtrl>.Instance.m_BattleRewardView.Setluckyfinish(true);
            }
        }

    }
}

/// <summary>
/// Content for one card. A null add means no bonus line, and a num of 0 hides the name and count.
/// </summary>
public class attleAwardData
{
    public string titlename;
    public string spritename;
    public string add;
    public int num;
}
