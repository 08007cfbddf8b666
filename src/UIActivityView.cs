/*
 * Drives the activity window's left-hand column of activity buttons: their labels, highlights,
 * visibility, red-dot markers and selection. Clicks are matched by GameObject name and turned into
 * named UIDispatcher events; no panel is opened here directly. Other code pushes state in through
 * the public setters: SetUIBtnName for labels and highlights, OnFreshLeftbtnGrid for visibility,
 * SetBtnStartingState for the selected button, and the Set...dot methods for markers. The only
 * state shared between calls is targetobj, the currently selected button, which SetToggle reads
 * and replaces so that at most one button tracked through it stays switched on.
 */
using UnityEngine;
public class UIActivityView : UIWindowViewBase
{
    public Transform result;
    /// <summary>
    /// Title label. It is written only by SetActiveTitle.
    /// </summary>
    [SerializeField]
    private UILabel lblActivityName;
    /// <summary>
    /// Red-dot markers come in pairs (name and name1). Each Set...dot method switches both objects
    /// of a pair to the same state, and tests only the first one for null before doing so.
    /// </summary>
    [SerializeField]
    private GameObject luckyboxreddot;
    [SerializeField]
    private GameObject luckyboxreddot1;
    [SerializeField]
    private GameObject growupgoodreddot;
    [SerializeField]
    private GameObject growupgoodreddot1;
    [SerializeField]
    private GameObject firstrechargedot;
    [SerializeField]
    private GameObject firstrechargedot1;
    [SerializeField]
    private GameObject paintredeggshelldot;
    [SerializeField]
    private GameObject paintredeggshelldot1;
    [SerializeField]
    private GameObject unitaryrechargedot;
    [SerializeField]
    private GameObject unitaryrechargedot1;
    [SerializeField]
    private GameObject growthfunddot;
    [SerializeField]
    private GameObject growthfunddot1;
    [SerializeField]
    private GameObject unitarygiftsdot;
    [SerializeField]
    private GameObject unitarygiftsdot1;
    [SerializeField]
    private GameObject totalrechargedot;
    [SerializeField]
    private GameObject totalrechargedot1;
    [SerializeField]
    private GameObject dailyfirstdot;
    [SerializeField]
    private GameObject dailyfirstdot1;
    [SerializeField]
    private GameObject goldContestdot;
    [SerializeField]
    private GameObject goldContestdot1;
    [SerializeField]
    private GameObject shopDiscountdot;
    [SerializeField]
    private GameObject shopDiscountdot1;
    [SerializeField]
    private GameObject limitExchangedot;
    [SerializeField]
    private GameObject limitExchangedot1;
    [SerializeField]
    private GameObject frenziedBattledot;
    [SerializeField]
    private GameObject frenziedBattledot1;
    /// <summary>
    /// Activity buttons. OnGetBtnClick compares them by GameObject name. The UIMyToggle components
    /// on them are read by SetToggle and SetPreferential.
    /// </summary>
    [SerializeField]
    private GameObject luckyboxBtn;
    [SerializeField]
    private GameObject growupgoodBtn;    
    [SerializeField]
    private GameObject firstrechargeBtn;
    [SerializeField]
    private GameObject paintredeggshellBtn;
    [SerializeField]
    private GameObject unitaryrechargeBtn;
    [SerializeField]
    private GameObject growthfundBtn;
    [SerializeField]
    private GameObject giftsexchangeBtn;
    [SerializeField]
    private GameObject unitarygiftsBtn;
    [SerializeField]
    private GameObject totalrechargeBtn;
    [SerializeField]
    private GameObject dailyfirstrechargeBtn;
    [SerializeField]
    private GameObject doubleGoldContestBtn;
    [SerializeField]
    private GameObject shopDiscountBtn;
    [SerializeField]
    private GameObject LimitExchangeBtn;
    [SerializeField]
    private GameObject FrenziedBattleBtn;
    /// <summary>
    /// Grid holding the buttons. OnFreshLeftbtnGrid repositions it after changing which buttons are
    /// shown.
    /// </summary>
    [SerializeField]
    private UIGrid ActivityListbtn;
    [HideInInspector]
    public GameObject guidecomponetActiveBtn;
    [HideInInspector]
    public GameObject guidecomponetopenBtn;
    
    /// <summary>
    /// Panel components paired with the buttons in SetBtnStartingState. That method reads
    /// .gameObject from the one for the requested type, so it must be assigned before the call.
    /// </summary>
    [HideInInspector]
    public ActiluckyboxItem m_ActiluckyboxItem;
    [HideInInspector]
    public ActigrowupgoodItem m_ActigrowupgoodItem;
    [HideInInspector]
    public ActisinglerechargeItem m_ActisinglerechargeItem;
    [HideInInspector]
    public ActipaintedeggshellItem m_ActipaintedeggshellItem;
    [HideInInspector]
    public ActifirstrechargeItem m_ActifirstrechargeItem;
    [HideInInspector]
    public ActiunitaryrechargeItem m_ActiunitaryrechargeItem;
    [HideInInspector]
    public ActigrowthfundItem m_ActigrowthfundItem;
    [HideInInspector]
    public ActiunitarygiftsItem m_ActiunitarygiftsItem;
    [HideInInspector]
    public ActiTotalrechargeItem m_ActiTotalrechargeItem;
    [HideInInspector]
    public ActidailyfirstrechargeItem m_ActidailyfirstrechargeItem;
    [HideInInspector]
    public ActiDoubleGoldContestItem m_ActiDoubleGoldContestItem;
    /// <summary>
    /// Unlike the other panels, the gifts-exchange panel is held as a plain GameObject and is
    /// passed to SetToggle as it is.
    /// </summary>
    [HideInInspector]
    public GameObject ActigiftsexchangeItem;
    [HideInInspector]
    public ActiShopDiscountItem m_ActiShopDiscountItem;
    [HideInInspector]
    public ActiLimitExchangeItem m_ActiLimitExchangeItem;
    [HideInInspector]
    public ActiFrenziedBattleItem m_ActiFrenziedBattleItem;
    /// <summary>
    /// Button most recently switched on by SetToggle, or null until the first call. It is switched
    /// off before the next button is switched on.
    /// </summary>
    GameObject targetobj;
    /// <summary>
    /// Besides the base start-up, registers this view with UISystemGuidanceMgr under its
    /// UIASSETS_ID so guidance code can find it.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIActivityView, this);
    }
    protected override void OnOpen()
    {
        
    }
    /// <summary>
    /// Maps a clicked object to a dispatcher event named "UIActivityView_" plus the button's field
    /// name. Names are compared ignoring case under the current culture, and buttons are tested in
    /// a fixed order (lucky box first, frenzied battle last), so the first button whose name
    /// matches wins. Null buttons are skipped. A click whose name matches none of the buttons
    /// dispatches nothing.
    /// </summary>
    protected override void OnGetBtnClick(GameObject go)
    {
        if (luckyboxBtn != null && go.name.Equals(luckyboxBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_luckyboxBtn");
        }
        else
        {
            if (growupgoodBtn != null && go.name.Equals(growupgoodBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
            {
                DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_growupgoodBtn");
            }
            else
            {
                if (firstrechargeBtn != null && go.name.Equals(firstrechargeBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_firstrechargeBtn");
                }
                else
                {
                    if(paintredeggshellBtn != null && go.name.Equals(paintredeggshellBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_paintredeggshellBtn");
                    }
                    else
                    {
                        if (unitaryrechargeBtn != null && go.name.Equals(unitaryrechargeBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
                        {
                            DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_unitaryrechargeBtn");
                        }
                        else if (giftsexchangeBtn != null && go.name.Equals(giftsexchangeBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
                        {
                            DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_giftsexchangeBtn");
                        }
                        else if (growthfundBtn != null && go.name.Equals(growthfundBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
                        {
                            DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_growthfundBtn");
                        }
                        else
                        {
                            if (unitarygiftsBtn != null && go.name.Equals(unitarygiftsBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
                            {
                                DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_unitarygiftsBtn");
                            }
                            else
                            {
                                if (totalrechargeBtn != null && go.name.Equals(totalrechargeBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
                                {
                                    DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_totalrechargeBtn");
                                }
                                else
                                {
                                    if (dailyfirstrechargeBtn != null && go.name.Equals(dailyfirstrechargeBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_dailyfirstrechargeBtn");
                                    }
                                    else
                                    {
                                        if(doubleGoldContestBtn != null && go.name.Equals(doubleGoldContestBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
                                        {
                                            DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_doubleGoldContestBtn");
                                        }
                                        else
                                        {
                                            if (shopDiscountBtn != null && go.name.Equals(shopDiscountBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
                                            {
                                                DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_shopDiscountBtn");
                                            }
                                            else
                                            {
                                                if (LimitExchangeBtn != null && go.name.Equals(LimitExchangeBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
                                                {
                                                    DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_LimitExchangeBtn");
                                                }
                                                else
                                                {
                                                    if (FrenziedBattleBtn != null && go.name.Equals(FrenziedBattleBtn.name, System.StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        DispatcherBase<UIDispatcher, System.Object[], string>.Instance.Dispatch("UIActivityView_FrenziedBattleBtn");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Of all the panels, only the lucky-box item is forwarded a per-frame update from here, and
    /// only while its reference is set.
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();

        if (m_ActiluckyboxItem != null)
        {
            m_ActiluckyboxItem.OnUpdate();
        }
    }
    /// <summary>
    /// Applies server activity data to the buttons by numeric id. For example, an entry with id 9
    /// relabels totalrechargeBtn and sets its highlight from that entry's preferential value. Ids 2
    /// and 3, and ids outside 1–14, change nothing. A null array returns at once. The lucky-box
    /// button is not covered here; SetLuckyboxPreferential handles its highlight. If an id appears
    /// twice, the later entry overwrites the earlier one.
    /// </summary>
    public void SetUIBtnName(ActivityData[] m_ActivityDatas)
    {
        if (m_ActivityDatas == null)
        {
            return;
        }
        for (int i = 0; i < m_ActivityDatas.Length; i++)
        {
            // Each id below is tied to one fixed button. Adding an activity means adding a branch
            // here as well as a button field.
            if (m_ActivityDatas[i].id == 1)
            {
                SetBtnName(m_ActivityDatas[i].name, unitaryrechargeBtn);
                SetPreferential(unitaryrechargeBtn, m_ActivityDatas[i].preferential);
            }
            else if (m_ActivityDatas[i].id == 2)
            {

            }
            else if (m_ActivityDatas[i].id == 3)
            {

            }
            else if (m_ActivityDatas[i].id == 4)
            {
                SetBtnName(m_ActivityDatas[i].name, paintredeggshellBtn);
                SetPreferential(paintredeggshellBtn, m_ActivityDatas[i].preferential);
            }
            else if (m_ActivityDatas[i].id == 5)
            {
                SetBtnName(m_ActivityDatas[i].name, firstrechargeBtn); 
                SetPreferential(firstrechargeBtn, m_ActivityDatas[i].preferential);
            }
            else if (m_ActivityDatas[i].id == 6)
            {
                SetBtnName(m_ActivityDatas[i].name, growupgoodBtn); 
                SetPreferential(growupgoodBtn, m_ActivityDatas[i].preferential);
            }
            else if (m_ActivityDatas[i].id == 7)
            {
                SetBtnName(m_ActivityDatas[i].name, unitarygiftsBtn); 
                SetPreferential(unitarygiftsBtn, m_ActivityDatas[i].preferential);
            }
            else if (m_ActivityDatas[i].id == 8)
            {
                SetBtnName(m_ActivityDatas[i].name, growthfundBtn); 
                SetPreferential(growthfundBtn, m_ActivityDatas[i].preferential);
            }
            else if (m_ActivityDatas[i].id == 9)
            {
                SetBtnName(m_ActivityDatas[i].name, totalrechargeBtn); 
                SetPreferential(totalrechargeBtn, m_ActivityDatas[i].preferential);
            }
            else if (m_ActivityDatas[i].id == 10)
            {
                SetBtnName(m_ActivityDatas[i].name, dailyfirstrechargeBtn); 
                SetPreferential(dailyfirstrechargeBtn, m_ActivityDatas[i].preferential);
            }
            else if (m_ActivityDatas[i].id == 11)
            {
                SetBtnName(m_ActivityDatas[i].name, doubleGoldContestBtn);
                SetPreferential(doubleGoldContestBtn, m_ActivityDatas[i].preferential);
            }
            else if (m_ActivityDatas[i].id == 12)
            {
                SetBtnName(m_ActivityDatas[i].name, shopDiscountBtn);
                SetPreferential(shopDiscountBtn, m_ActivityDatas[i].preferential);
            }
            else if (m_ActivityDatas[i].id == 13)
            {
                SetBtnName(m_ActivityDatas[i].name, LimitExchangeBtn);
                SetPreferential(LimitExchangeBtn, m_ActivityDatas[i].preferential);
            }
            else if (m_ActivityDatas[i].id == 14)
            {
                SetBtnName(m_ActivityDatas[i].name, FrenziedBattleBtn);
                SetPreferential(FrenziedBattleBtn, m_ActivityDatas[i].preferential);
            }
        }
    }

    /// <summary>
    /// Selects the button for the given activity type and binds its panel through SetToggle.
    /// Activitytype.singlerecharge has no branch body, so selecting it leaves the current selection
    /// unchanged. A type with no case also does nothing.
    /// </summary>
    public void SetBtnStartingState(Activitytype _Activitytype)
    {
        switch (_Activitytype)
        {
            case Activitytype.luckybox:
                SetToggle(luckyboxBtn, m_ActiluckyboxItem.gameObject);
                break;
            case Activitytype.growupgood:
                SetToggle(growupgoodBtn, m_ActigrowupgoodItem.gameObject);
                break;
            case Activitytype.singlerecharge:
                break;
            case Activitytype.paintredeggshell:
                SetToggle(paintredeggshellBtn, m_ActipaintedeggshellItem.gameObject);
                break;
            case Activitytype.firstrecharge:
                SetToggle(firstrechargeBtn, m_ActifirstrechargeItem.gameObject);
                break;
            case Activitytype.unitaryrecharge:
                SetToggle(unitaryrechargeBtn, m_ActiunitaryrechargeItem.gameObject);
                break;
            case Activitytype.giftsexchange:
                SetToggle(giftsexchangeBtn, ActigiftsexchangeItem);
                break;
            case Activitytype.growthfund:
                SetToggle(growthfundBtn, m_ActigrowthfundItem.gameObject);
                break;
            case Activitytype.unitarygifts:
                SetToggle(unitarygiftsBtn, m_ActiunitarygiftsItem.gameObject);
                break;
            case Activitytype.totalrecharge:
                SetToggle(totalrechargeBtn, m_ActiTotalrechargeItem.gameObject);
                break;
            case Activitytype.dailyfirstrecharge:
                SetToggle(dailyfirstrechargeBtn, m_ActidailyfirstrechargeItem.gameObject);
                break;
            case Activitytype.doubleGoldContest:
                SetToggle(doubleGoldContestBtn, m_ActiDoubleGoldContestItem.gameObject);
                break;
            case Activitytype.shopDiscount:
                SetToggle(shopDiscountBtn, m_ActiShopDiscountItem.gameObject);
                break;
            case Activitytype.limitExchange:
                SetToggle(LimitExchangeBtn, m_ActiLimitExchangeItem.gameObject);
                break;
            case Activitytype.frenziedBattle:
                SetToggle(FrenziedBattleBtn, m_ActiFrenziedBattleItem.gameObject);
                break;
        }
    }
    /// <summary>
    /// Binds targetview only when the toggle has none yet, so a view set earlier (for example in
    /// the scene) is kept. Then it switches off the previously selected button's toggle and
    /// switches on this one. If the same button is passed twice in a row, it is switched off and
    /// then on again. Both objects must carry a UIMyToggle.
    /// </summary>
    void SetToggle(GameObject obj, GameObject targetview)
    {
        UIMyToggle uim = obj.GetComponent<UIMyToggle>();
        if (uim.targetview == null)
        {
            uim.targetview = targetview;
        }
        
        if (targetobj != null)
        {
            targetobj.GetComponent<UIMyToggle>().SetToggle(false);
        }
        obj.GetComponent<UIMyToggle>().SetToggle(true);
        targetobj = obj;
    }
    /// <summary>
    /// Only the exact value 1 turns the highlight on. Any other value, including 0 or 2, turns it
    /// off.
    /// </summary>
    void SetPreferential(GameObject obj, int preferential)
    {
        UIMyToggle uim = obj.GetComponent<UIMyToggle>();
        uim.SetPreferential(preferential == 1);
    }
    /// <summary>
    /// Gives external code a way to set the lucky-box highlight, since SetUIBtnName has no id for
    /// that button.
    /// </summary>
    public void SetLuckyboxPreferential(int preferential)
    {
        SetPreferential(luckyboxBtn, preferential);
    }
    /// <summary>
    /// Writes the same text to every UILabel under the button, including inactive children because
    /// the argument to GetComponentsInChildren is true. Labels used for separate selected and
    /// unselected looks therefore stay in step.
    /// </summary>
    void SetBtnName(string name, GameObject targetbtn)
    {
        UILabel[] uil = targetbtn.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < uil.Length; i++)
        {
            uil[i].text = name;
        }
    }
    public void SetActiveTitle(string str)
    {
        lblActivityName.text = str;
    }
    /// <summary>
    /// The pattern below repeats for each activity: if the first marker of the pair is unset, the
    /// call is a no-op; otherwise both markers are set to b.
    /// </summary>
    public void Setluckyboxreddot(bool b)
    {
        if (luckyboxreddot == null)
        {
            return;
        }
        luckyboxreddot.SetActive(b);
        luckyboxreddot1.SetActive(b);
    }

    public void SetGrowupgoodRedDot(bool b)
    {
        if (growupgoodreddot == null)
        {
            return;
        }
        growupgoodreddot.SetActive(b);
        growupgoodreddot1.SetActive(b);
    }

    public void SetFirstrechargedot(bool b)
    {
        if (firstrechargedot == null)
        {
            return;
        }
        firstrechargedot.SetActive(b);
        firstrechargedot1.SetActive(b);
    }

    public void SetGrowthfunddot(bool b)
    {
        if (growthfunddot == null)
        {
            return;
        }
        growthfunddot.SetActive(b);
        growthfunddot1.SetActive(b);
    }

    public void Setunitarygiftsdot(bool b)
    {
        if (unitarygiftsdot == null)
        {
            return;
        }
        unitarygiftsdot.SetActive(b);
        unitarygiftsdot1.SetActive(b);
    }

    public void SetTotalrechargedot(bool b)
    {
        if (totalrechargedot == null)
        {
            return;
        }
        totalrechargedot.SetActive(b);
        totalrechargedot1.SetActive(b);
    }

    public void Setdailyfirstdot(bool b)
    {
        if (dailyfirstdot == null)
        {
            return;
        }
        dailyfirstdot.SetActive(b);
        dailyfirstdot1.SetActive(b);
    }
    public void SetPaintredeggshelldot(bool b)
    {
        if (paintredeggshelldot == null)
        {
            return;
        }
        paintredeggshelldot.SetActive(b);
        paintredeggshelldot1.SetActive(b);
    }

    public void SetUnitaryrechargedot(bool b)
    {
        if (unitaryrechargedot == null)
        {
            return;
        }
        unitaryrechargedot.SetActive(b);
        unitaryrechargedot1.SetActive(b);
    }

    /// <summary>
    /// Drives the goldContestdot pair, which belongs to the double-gold-contest button.
    /// </summary>
    public void SetDoubleGoldContestdot(bool b)
    {
        if (goldContestdot == null)
            return;
        goldContestdot.SetActive(b);
        goldContestdot1.SetActive(b);
    }
    public void SetShopDiscountdot(bool b)
    {
        if (shopDiscountdot == null)
            return;
        shopDiscountdot.SetActive(b);
        shopDiscountdot1.SetActive(b);
    }
    public void SetLimitExchangedot(bool b)
    {
        if (limitExchangedot == null)
            return;
        limitExchangedot.SetActive(b);
        limitExchangedot1.SetActive(b);
    }

    public void SetFrenziedBattledot(bool b)
    {
        if (frenziedBattledot == null)
            return;
        frenziedBattledot.SetActive(b);
        frenziedBattledot1.SetActive(b);
    }

    /// <summary>
    /// Among the panels, only the grow-up-good item is explicitly destroyed here, after the base
    /// teardown.
    /// </summary>
    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        if (m_ActigrowupgoodItem != null )
        {
            m_ActigrowupgoodItem.Destroy();
        }
    }

    /// <summary>
    /// Lets ActivityCtrl react before the window goes back, after the base handling has run.
    /// </summary>
    protected override void BeforeOnBack()
    {
        base.BeforeOnBack();

        UISingleton<ActivityCtrl>.Instance.OnBeforeOnBack();
    }
    /// <summary>
    /// Sets which buttons are shown. The first four are driven by bits in act, where a set bit
    /// hides the button: 64 for unitary recharge, 4 for grow-up-good, 16 for first recharge, 32 for
    /// the painted eggshell. For example, act = 20 (16 + 4) hides first recharge and grow-up-good
    /// and shows the other two. The remaining buttons ask ActivityCtrl instead, with ids 12–14
    /// matching the SetUIBtnName ids for shop discount, limit exchange and frenzied battle. Lucky
    /// box, gifts exchange, growth fund, total recharge and daily first recharge are not touched.
    /// </summary>
    public void OnFreshLeftbtnGrid(int act)
    {
        if ((act & 64) == 0)
        {
            unitaryrechargeBtn.SetActive(true);
        }
        else
        {
            unitaryrechargeBtn.SetActive(false);
        }
        if ((act & 4) == 0)
        {
            growupgoodBtn.SetActive(true);
        }
        else
        {
            growupgoodBtn.SetActive(false);
        }
        if ((act & 16) == 0)
        {
            firstrechargeBtn.SetActive(true);
        }
        else
        {
            firstrechargeBtn.SetActive(false);
        }
        if ((act & 32) == 0)
        {
            paintredeggshellBtn.SetActive(true);
        }
        else
        {
            paintredeggshellBtn.SetActive(false);
        }
        // This test is inverted compared with the ones below it: a true result hides the
        // unitary-gifts button.
        if (UISingleton<ActivityCtrl>.Instance.SetCloseUnitarygifts())
        {
            unitarygiftsBtn.SetActive(false);
        }
        else
        {
            unitarygiftsBtn.SetActive(true);
        }
        if (UISingleton<ActivityCtrl>.Instance.bDoubleGoldActiveOpen())
            doubleGoldContestBtn.SetActive(true);
        else
            doubleGoldContestBtn.SetActive(false);

        if (UISingleton<ActivityCtrl>.Instance.bActiveOpen(12))
            shopDiscountBtn.SetActive(true);
        else
            shopDiscountBtn.SetActive(false);

        if (UISingleton<ActivityCtrl>.Instance.bActiveOpen(13))
            LimitExchangeBtn.SetActive(true);
        else
            LimitExchangeBtn.SetActive(false);

        if (UISingleton<ActivityCtrl>.Instance.bActiveOpen(14))
            FrenziedBattleBtn.SetActive(true);
        else
            FrenziedBattleBtn.SetActive(false);

        // Repositioning after the visibility changes lets the grid lay its children out again for
        // the new set of shown buttons.
        if (ActivityListbtn != null)
        {
            ActivityListbtn.Reposition();
        }
    }
}
