/*
 * Shows a car's current stats against those of the next level, with the gold and three material
 * counts the upgrade needs, and gates the level-up button on them; a second class keeps two skill
 * ids for a skill level-up window and works out its red-dot hints. InitData must run before the
 * level-up button is used, because it caches the cost, the enough-materials and max-level flags
 * and the floating text that OnClickLevelUpBtn reads. SetEffect starts a success effect that
 * OnUpdate hides after two seconds. The controller stores skill ids through SetData, opens its
 * window through a callback that sets up the view, and ResetData swaps whichever skill slot is
 * current.
 */
using System;
using System.Linq;
using UnityEngine;

public class UICarLevelUpView : UIWindowViewBase
{
    [SerializeField]
    public GameObject closeSecond;
    [SerializeField]
	private UISprite _spCarIcon;
    [SerializeField]
    private UILabel _lblCurPower;
    [SerializeField]
    private UILabel _lblCurBlood;
    [SerializeField]
    private UILabel _lblCurEnergy;
    [SerializeField]
    private UILabel _lblCurSpeed;

    [SerializeField]
    private UILabel _lblAddPower;
    [SerializeField]
    private UILabel _lblAddBlood;
    [SerializeField]
    private UILabel _lblAddEnergy;
    [SerializeField]
    private UILabel _lblAddSpeed;
    
    [SerializeField]
    private UILabel _lblCurLevel;
    [SerializeField]
    private UILabel _lblAddLevel;
    [SerializeField]
    private UILabel _lblCostGold;

    [SerializeField]
    private UILabel _lblCardCount_1;
    [SerializeField]
    private UILabel _lblCardCount_2;
    [SerializeField]
    private UILabel _lblCardCount_3;

    [SerializeField]
    public GameObject _btnOK;
    [SerializeField]
    public GameObject _btnAddCard_1;
    [SerializeField]
    private GameObject _btnAddCard_2;
    [SerializeField]
    private GameObject _btnAddCard_3;

    [SerializeField]
    private GameObject _objZheZhao_1;
    [SerializeField]
    private GameObject _objZheZhao_2;
    [SerializeField]
    private GameObject _objZheZhao_3;

    [SerializeField]
    private GameObject _objEffct_1;
    [SerializeField]
    private GameObject _objEffct_2;  
    [SerializeField]
    private GameObject _objEffct_3;

    [SerializeField]
    private UILabel _lblLevepUpTxt;

    [SerializeField]
    private GameObject _spBtnBGgray;
    [SerializeField]
    private GameObject _spBtnTiaoJianBuZu;
    [SerializeField]
    private UILabel _lblGoldSpecial;
    [SerializeField]
    private GameObject levelupredrot;

	public GameObject item5;
	public GameObject item6;
	public GameObject item7;

    [SerializeField]
    private UISprite _sliderPower;
    [SerializeField]
    private UISprite _sliderHp;
    [SerializeField]
    private UISprite _sliderMp;
    [SerializeField]
    private UISprite _sliderV;

    /// <summary>
    /// Floating text built by InitData from the positive stat gains and shown when the level-up
    /// request is sent; it keeps its previous value when InitData skips that block because a config
    /// row is missing.
    /// </summary>
    string flutterstr; 
    int _carid;
    string carname;
    int _CostGold;
    /// <summary>
    /// Reset to true at the start of InitData and cleared when the next level has no config or any
    /// material is short; OnClickLevelUpBtn refuses to send while it is false.
    /// </summary>
    bool _bEnough = true;
    /// <summary>
    /// Set by InitData when no config row exists for the next level, meaning the car is at its
    /// highest level.
    /// </summary>
    bool _bLevelFull;
    int _currlevel;

    [SerializeField]
    GameObject effect_ui_cheliangshengjichenggong;
    /// <summary>
    /// Effect timer state: bEffect turns on the countdown, and effectDelay holds the seconds left
    /// before the effect is hidden.
    /// </summary>
    bool bEffect;
    float effectDelay = 2f;
    /// <summary>
    /// Click throttle: a press within 0.2 seconds of the last accepted press is ignored.
    /// </summary>
    float _curClickTime;
    float _limitClickTime = 0.2f;

    public UICarLevelUpView()
    {
        
    }

    /// <summary>
    /// Turning the object off before turning it on lets an effect that is already showing be
    /// re-enabled, and it resets the two-second countdown that OnUpdate runs.
    /// </summary>
    public void SetEffect()
    {
        effect_ui_cheliangshengjichenggong.SetActive(false);
        bEffect = true;
        effectDelay = 2f;
        effect_ui_cheliangshengjichenggong.SetActive(true);
    }
    /// <summary>
    /// Counts effectDelay down by the frame time while bEffect is set, so at 60 frames per second
    /// the effect hides after about 120 frames, then resets the timer for the next SetEffect.
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (bEffect)
        {
            effectDelay -= Time.deltaTime;
            if (effectDelay <= 0)
            {
                effect_ui_cheliangshengjichenggong.SetActive(false);
                effectDelay = 2f;
                bEffect = false;
            }
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    protected override void OnStart()
    {
        // Registers this view with the guidance manager and wires the buttons; closeSecond is
        // optional and only gets a handler when assigned.
        base.OnStart();
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UICarLevelUp,this);
        UIEventListener.Get(_btnOK).onClick = OnClickLevelUpBtn;
        UIEventListener.Get(_btnAddCard_1).onClick = OnClickCard1Btn;
        UIEventListener.Get(_btnAddCard_2).onClick = OnClickCard2Btn;
        UIEventListener.Get(_btnAddCard_3).onClick = OnClickCard3Btn;
        if (closeSecond != null)
        {
            UIEventListener.Get(closeSecond).onClick = OnCloseSecond;
        }
    }
    void OnCloseSecond(GameObject go)
    {
        CloseSecondLevelUI();
    }
    /// <summary>
    /// All three material buttons do the same thing: open the car shop switched to its material
    /// tab.
    /// </summary>
    void OnClickCard1Btn(GameObject go)
    {
        UISingleton<CarsShopCtrl>.Instance.SetShopType(shoptype.material);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarsShopView);
    }
    void OnClickCard2Btn(GameObject go)
    {
        UISingleton<CarsShopCtrl>.Instance.SetShopType(shoptype.material);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarsShopView);
    }
    void OnClickCard3Btn(GameObject go)
    {
        UISingleton<CarsShopCtrl>.Instance.SetShopType(shoptype.material);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarsShopView);
    }
    public void SetLevelupredrot(bool active)
    {
        levelupredrot.SetActive(active);
    }
    /// <summary>
    /// Checks run in a set order: throttle, max level, materials, then gold. The first failing
    /// check shows its message and stops, so a maxed car gets message 45 even if its materials are
    /// short.
    /// </summary>
    void OnClickLevelUpBtn(GameObject go)
    {
        // Uses real time, so the throttle does not depend on the game's time scale. Example:
        // presses at 10.00 and 10.15 s leave the second ignored, and _curClickTime stays at 10.00
        // because the return comes before the update.
        if (Time.realtimeSinceStartup - _curClickTime < _limitClickTime)
        {
            return;
        }

        _curClickTime = Time.realtimeSinceStartup;

        if (_bLevelFull)
        {
            UISingleton<MessageCtrl>.Instance.Show(45, UIMessageType.none);
            return;
        }
        if (!_bEnough)
        {
            UISingleton<MessageCtrl>.Instance.Show(42, UIMessageType.OKBtn);
            return;
        }
        // Gold is read live from the player instead of a cached flag, so gold spent after InitData
        // is still caught here and leads to the prompt box.
        if (CoreGame.Instance.ClientPlayerInstance.gold < _CostGold)
        {
            UISingleton<PromptboxCtrl>.Instance.SetData(1,0);
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            return;
        }

        // The analytics report uses the level shown as current, and it runs before the request is
        // sent.
        SetMaterialConsume(_currlevel);

        ZalviTix.NetRequest.Send_Car_Levelup(_carid);

        UISingleton<FlutterCharacterCtrl>.Instance.Show(flutterstr);
       
    }

    /// <summary>
    /// Reads the level's config row and reports the count field (the second comma-separated part)
    /// of each of the three materials as one colon-joined string, for example "5:2:0". Returns
    /// without reporting when the level has no row.
    /// </summary>
    private void SetMaterialConsume(int level)
    {
        CarlevelConfig config = SingletonTable<CarlevelDataManager>.Instance.GetItem(level);
        if (config == null)
        {
            return;
        }
        string[] materialA = config.materialA.Split(',');
        string[] materialB = config.materialB.Split(',');
        string[] materialC = config.materialC.Split(',');

        ReYunAnalytics.SetStrengthenPartici("车辆升级", "初级升级材料:中级升级材料:高级升级材料", materialA[1] + ":" + materialB[1] + ":" + materialC[1]);
    }

    /// <summary>
    /// Fills every label, bar and flag for one car. It resets _bEnough first so a short material
    /// from a previous car does not carry over, while _bLevelFull is assigned on both branches
    /// further down.
    /// </summary>
    public void InitData(int carid, int curlevel, int hp, int mp, int power, int speed, stMaterial[] cards)
    {       
        _bEnough = true;
        _carid = carid;
        _currlevel = curlevel;
        if (null != _lblCurLevel)
        {
            _lblCurLevel.text = curlevel.ToString();
        }

        // The config row for the next level supplies the cost and the materials; a null row means
        // no next level exists.
        int nextlevel = curlevel + 1;
        CarlevelConfig config = SingletonTable<CarlevelDataManager>.Instance.GetItem(nextlevel);
        BumperCarAttribute attrcfg = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(carid);

        if (null != _spCarIcon && attrcfg != null)
        {
            _spCarIcon.spriteName = attrcfg.UIShowIcon;
            carname = attrcfg.name;
        }

        if (config != null)
        {
            if (null != _lblAddLevel)
            {
                _lblAddLevel.text = nextlevel.ToString();
            }
        
        }
        else
        {
            // At the top level, the next-level label repeats the current level, and the upgrade is
            // marked as not affordable.
            if (null != _lblAddLevel)
            {
                _lblAddLevel.text = curlevel.ToString();
            }
            
            _bEnough = false;
        }

        // The cost is only updated when a next-level row exists, so at the top level _CostGold
        // keeps whatever the previous call set.
        if (null != _lblCostGold && config != null)
        {
            _lblCostGold.text = config.gold.ToString();
            _lblGoldSpecial.text = config.gold.ToString();
            _CostGold = config.gold;
            
        }

        // At the top level, config falls back to the current level's row. The stat-gain and
        // material blocks below then run against that row, and the gain labels get overwritten
        // with the max text.
        if (config == null)
        {
            config = SingletonTable<CarlevelDataManager>.Instance.GetItem(curlevel);
            _bLevelFull = true;
            _spBtnBGgray.SetActive(true);
            _btnOK.SetActive(false);


            
        }
        else
        {
            _spBtnBGgray.SetActive(false);
            _btnOK.SetActive(true);
            _bLevelFull = false;
        }

        

        // The "add" values are the totals for the next level, read from the same four tables as
        // the current values; the actual gains are worked out later by subtracting.
        int curpower = SingletonTable<BumperCarAttManager>.Instance.getNum(carid, curlevel);
        int currblood = SingletonTable<BumperCarHpManager>.Instance.getNum(carid, curlevel);
        int currenergy = SingletonTable<BumperCarMpManager>.Instance.getNum(carid, curlevel);
        int currspeed = SingletonTable<BumperCarSpeedManager>.Instance.getNum(carid, curlevel);

        int addpower = SingletonTable<BumperCarAttManager>.Instance.getNum(carid, curlevel + 1);
        int addblood = SingletonTable<BumperCarHpManager>.Instance.getNum(carid, curlevel + 1);
        int addenergy = SingletonTable<BumperCarMpManager>.Instance.getNum(carid, curlevel + 1);
        int addspeed = SingletonTable<BumperCarSpeedManager>.Instance.getNum(carid, curlevel + 1);

        if (null != _lblCurPower)
        {
            _lblCurPower.text = curpower.ToString();
        }

        if (null != _lblCurBlood)
        {
            _lblCurBlood.text = currblood.ToString();
        }
        if (null != _lblCurEnergy)
        {
            _lblCurEnergy.text = currenergy.ToString();
        }
        if (null != _lblCurSpeed)
        {
            _lblCurSpeed.text = currspeed.ToString();
        }

        // Each bar is the current value over the car's maximum, divided in float so that, for
        // example, 30 of 120 gives 0.25 instead of integer 0.
        if (attrcfg != null)
        {
            int maxDamage = attrcfg.maxHurt;
            int maxHP = attrcfg.maxHP;
            int maxMP = attrcfg.maxMP;
            int maxVel = attrcfg.maxVel;

            if (null != _sliderPower)
            {
                _sliderPower.fillAmount = (float)curpower / maxDamage;
            }

            if (null != _sliderHp)
            {
                _sliderHp.fillAmount = (float)currblood / maxHP;
            }

            if (null != _sliderMp)
            {
                _sliderMp.fillAmount = (float)currenergy / maxMP;
            }

            if (null != _sliderV)
            {
                _sliderV.fillAmount = (float)currspeed / maxVel;
            }
        }
        

        if (config != null && attrcfg != null)
        {


            // Each gain label shows "+" with the difference even when the difference is zero. Only
            // positive gains join flutterstr, as NGUI colour-tagged parts separated by two spaces.
            // Example: power 10 to 14 and blood 100 to 100 gives "+4" and "+0", with only the
            // power part in the text.
            int adddpower = addpower - curpower;
            int adddblood = addblood - currblood;
            int adddenergy = addenergy - currenergy;
            int adddspeed = addspeed - currspeed;
            flutterstr = string.Empty;
            if (null != _lblAddPower)
            {
                _lblAddPower.text = "+"+adddpower.ToString();
                if (adddpower > 0)
                {
                    flutterstr = string.Format("[83d706]力量 +{0}[-]", adddpower);
                }
            }

            if (null != _lblAddBlood)
            {
                _lblAddBlood.text = "+" + adddblood.ToString();
                if (adddblood > 0)
                {
                    flutterstr += string.Format("  [e04345]血量 +{0}[-]", adddblood);
                }
            }

            
            if (null != _lblAddEnergy)
            {
                _lblAddEnergy.text = "+" + adddenergy.ToString();
                if (adddenergy > 0)
                {
                    flutterstr += string.Format("  [fccd1d]能量 +{0}[-]", adddenergy);
                }
            }
            if (null != _lblAddSpeed)
            {
                _lblAddSpeed.text = "+" + adddspeed.ToString();
                if (adddspeed > 0)
                {
                    flutterstr += string.Format("  [10edd8]速度 +{0}[-]", adddspeed);
                }
            }

            // At the top level the "+" texts written just above are replaced with the max text.
            if (_bLevelFull)
            {
                _lblAddPower.text = "最大";
                _lblAddBlood.text = "最大";
                _lblAddEnergy.text = "最大";
                _lblAddSpeed.text = "最大";
            }
        }

        // Each material entry is read as "id,count". The player's stack with a matching id
        // supplies the owned count (the last match wins), and a missing stack counts as "0".
        // Example: requirement "3" with 1 owned shows "1/3" in red and clears _bEnough.
        if (config != null)
        {
            string[] materialA = config.materialA.Split(',');
            string[] materialB = config.materialB.Split(',');
            string[] materialC = config.materialC.Split(',');

            if (null != _lblCardCount_1)
            {
                string ConsumeCardNumA = materialA[1];
                string curCountNum = "0";
                if (cards == null || cards.Length == 0)
                {
                    curCountNum = "0";
                }
                else
                {
                    for (int i = 0; i < cards.Length; ++i)
                    {
                        if (cards[i].id == int.Parse(materialA[0]))
                        {
                            curCountNum = cards[i].num.ToString();
                        }
                    }
                }
                _lblCardCount_1.text = curCountNum + "/" + ConsumeCardNumA;
                if (int.Parse(curCountNum) < int.Parse(ConsumeCardNumA))
                {
                    _lblCardCount_1.color = new Color(255f,0,0);
                    
                }
                else
                {
                    _lblCardCount_1.color = new Color(255f, 255f, 255f);
                }
                if (int.Parse(curCountNum) < int.Parse(ConsumeCardNumA))
                {
                    _bEnough = false;
                }
                // A material with a required count of zero gets no highlight effect; the mask
                // object is hidden on both branches.
                if (int.Parse(ConsumeCardNumA) == 0)
                {
                    _objZheZhao_1.SetActive(false);
                    _objEffct_1.SetActive(false);
                }
                else
                {
                    _objZheZhao_1.SetActive(false);
                    _objEffct_1.SetActive(true);
                }
                
            }

            // Same check as the first material, for the second entry.
            if (null != _lblCardCount_2)
            {
                string ConsumeCardNumB = materialB[1];
                string curCountNum = "0";

                if (cards == null || cards.Length == 0)
                {
                    curCountNum = "0";
                }
                else
                {
                    for (int i = 0; i < cards.Length; ++i)
                    {
                        if (cards[i].id == int.Parse(materialB[0]))
                        {
                            curCountNum = cards[i].num.ToString();
                        }
                    }
                }
                _lblCardCount_2.text = curCountNum + "/" + ConsumeCardNumB;
                if (int.Parse(curCountNum) < int.Parse(ConsumeCardNumB))
                {
                    _lblCardCount_2.color = new Color(255f, 0, 0);

                }
                else
                {
                    _lblCardCount_2.color = new Color(255f, 255f, 255f);
                }
                if (int.Parse(curCountNum) < int.Parse(ConsumeCardNumB))
                {
                    _bEnough = false;
                }
                if (int.Parse(ConsumeCardNumB) == 0)
                {
                    _objZheZhao_2.SetActive(false);
                    _objEffct_2.SetActive(false);
                }
                else
                {
                    _objZheZhao_2.SetActive(false);
                    _objEffct_2.SetActive(true);
                }
            }

            // Same check as the first material, for the third entry.
            if (null != _lblCardCount_3)
            {
                string ConsumeCardNumC = materialC[1];
                string curCountNum = "0";

                if (cards == null || cards.Length == 0)
                {
                    curCountNum = "0";
                }
                else
                {
                    for (int i = 0; i < cards.Length; ++i)
                    {
                        if (cards[i].id == int.Parse(materialC[0]))
                        {
                            curCountNum = cards[i].num.ToString();
                        }
                    }
                }
                _lblCardCount_3.text = curCountNum + "/" + ConsumeCardNumC;
                if (int.Parse(curCountNum) < int.Parse(ConsumeCardNumC))
                {
                    _lblCardCount_3.color = new Color(255f, 0, 0);

                }
                else
                {
                    _lblCardCount_3.color = new Color(255f, 255f, 255f);
                }
                if (int.Parse(curCountNum) < int.Parse(ConsumeCardNumC))
                {
                    _bEnough = false;
                }
                if (int.Parse(ConsumeCardNumC) == 0)
                {
                    _objZheZhao_3.SetActive(false);
                    _objEffct_3.SetActive(false);
                }
                else
                {
                    _objZheZhao_3.SetActive(false);
                    _objEffct_3.SetActive(true);
                }
            }
        }
        // The shortfall sprite appears only when materials are short, the car is below its top
        // level and gold is below the cost; enough materials with too little gold leaves it
        // hidden.
        if (!_bEnough && !_bLevelFull && CoreGame.Instance.ClientPlayerInstance.gold < _CostGold)
        {
            _spBtnTiaoJianBuZu.SetActive(true);
        }
        else
        {
            _spBtnTiaoJianBuZu.SetActive(false);
        }
    }

    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
    }

    protected override void OnOpen()
    {

    }
}

//升级功能
public class UICarSkillLevelUpCtrl : UISingleton<UICarSkillLevelUpCtrl>, ISystemCtrl
{
    /// <summary>
    /// Assigned by the window-open callback, and null until then, so ResetData and SetBtnRedRot
    /// only update ids or return early before the window exists.
    /// </summary>
    public UICarSkillLevelUpView m_UICarSkillLevelUpView;
    /// <summary>
    /// The two skill slots shown by the window; _CurSkillID holds the id of the slot currently
    /// displayed and decides which slot ResetData replaces.
    /// </summary>
    int _skillID_1;
    int _skillID_2;
    int _curCarID;
    public int _CurSkillID;


    public UICarSkillLevelUpCtrl()
    {
    }

    /// <summary>
    /// Must be called before OpenView, because the open callback passes these stored ids to the
    /// view.
    /// </summary>
    public void SetData(int skillID_1,int skillID_2,int curCarID)
    {
        _skillID_1 = skillID_1;
        _skillID_2 = skillID_2;
        _curCarID = curCarID;
    }

    public void OpenView(UIASSETS_ID type)
    {
        // The view is set up in GetUIWindowViewBase once the window object is available, not here.
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
        
    }


    /// <summary>
    /// 获取技能升级页对象
    /// </summary>
    /// <param name="obj"></param>
    void GetUIWindowViewBase(GameObject obj)
    {
        // Sets up the view with both skills, shows the first one, and makes it current before
        // refreshing both red dots.
        m_UICarSkillLevelUpView = obj.GetComponent<UICarSkillLevelUpView>();
        m_UICarSkillLevelUpView.SetData(_skillID_1, _skillID_2, _curCarID);
        m_UICarSkillLevelUpView.InitData(_skillID_1);
        _CurSkillID = _skillID_1;
        SetBtnRedRot();
    }

    /// <summary>
    /// Re-runs ResetData with the current id, which redraws the view and red dots without changing
    /// any id.
    /// </summary>
    public void OnSetCurrSkillID()
    {
        if(m_UICarSkillLevelUpView == null)
        {
            return;
        }
        ResetData(_CurSkillID);
    }
    /// <summary>
    /// Replaces the slot whose id equals the current skill, or slot 2 when slot 1 does not match.
    /// Example: slots 101 and 201 with 101 current, ResetData(102) gives slots 102 and 201 with 102
    /// current. The ids change even when no view is open.
    /// </summary>
    public void ResetData(int skillid)
    {
        if(_CurSkillID == _skillID_1)
        {
            _skillID_1 = skillid;
        }
        else
        {
            _skillID_2 = skillid;
        }
        _CurSkillID =  skillid;

        if(m_UICarSkillLevelUpView == null)
        {
            return;
        }
        m_UICarSkillLevelUpView.InitData(skillid);
        SetBtnRedRot();

    }

    void SetBtnRedRot()
    {
        
        if (m_UICarSkillLevelUpView == null)
        {
            return;
        }
        // Each slot's red dot reflects whether that skill's next level is affordable right now.
        m_UICarSkillLevelUpView.SetBtn_normalRedRot(GetCanLevelUp(_skillID_1));
        m_UICarSkillLevelUpView.SetBtn_specialRedRot(GetCanLevelUp(_skillID_2));
    }


    /// <summary>
    /// 是否可以显示技能的可升级
    /// </summary>
    /// <param name="skillid"></param>
    /// <returns></returns>
    public bool GetCanLevelUp(int skillid)
    {
        // Returns true only when the player's materials and gold meet the requirements of the
        // skill's next level. It returns false when the player owns no materials, or when there is
        // no config row for the skill or for its next level. Example: next level needs 2 of
        // material A and 500 gold, and the player owns 3 of A but only 400 gold, so the result is
        // false.
        stMaterial[] cards = CoreGame.Instance.ClientPlayerInstance.GetAllMaterials().Values.ToArray();
        if (cards == null || cards.Length == 0)
        {
            return false;
        }
        
        SkillConfig cfg = SingletonTable<SkillConfigManager>.Instance.GetItem(skillid);
        if (cfg == null)
        {
            return false;
        }
        int nextLevelID = cfg.nextlevel;
        SkillConfig nextcfg = SingletonTable<SkillConfigManager>.Instance.GetItem(nextLevelID);
        if (nextcfg == null)
        {
            return false;
        }
        bool bEnough = true;
        // The requirements come from the next-level row, with each material entry read as
        // "id,count" in the same way as in the car view.
        string[] materialA = nextcfg.materialA.Split(',');
        string[] materialB = nextcfg.materialB.Split(',');
        string[] materialC = nextcfg.materialC.Split(',');
        
        string ConsumeCardNumA = materialA[1];
        string ConsumeCardNumB = materialB[1];
        string ConsumeCardNumC = materialC[1];

        string curCountNumA = "0";
        string curCountNumB = "0";
        string curCountNumC = "0";

        // One pass checks each stack against all three ids. A material that is never matched stays
        // at "0", so a material with a required count of zero never blocks the result.
        for (int i = 0; i < cards.Length; ++i)
        {
            if (cards[i].id == int.Parse(materialA[0]))
            {
                curCountNumA = cards[i].num.ToString();
            }
            if (cards[i].id == int.Parse(materialB[0]))
            {
                curCountNumB = cards[i].num.ToString();
            }
            if (cards[i].id == int.Parse(materialC[0]))
            {
                curCountNumC = cards[i].num.ToString();
            }

        }

        int curNumA = int.Parse(curCountNumA);
        int curNumB = int.Parse(curCountNumB);
        int curNumC = int.Parse(curCountNumC);

        int needNumA = int.Parse(ConsumeCardNumA);
        int needNumB = int.Parse(ConsumeCardNumB);
        int needNumC = int.Parse(ConsumeCardNumC);

        // Any single shortfall fails the check; the gold check runs after it and can only keep the
        // result false or set it to false.
        if (curNumA < needNumA || curNumB < needNumB || curNumC < needNumC)
        {
            bEnough = false;
        }

        if (CoreGame.Instance.ClientPlayerInstance.gold < nextcfg.gold)
        {
            bEnough = false;
        }

        return bEnough;
    }
    public override void Dispose()
    {
       
    }


}
