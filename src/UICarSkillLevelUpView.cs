/*
 * Drives a window for leveling up one of a car's two skills, a normal one and a special one, each
 * tracked by a skill-config ID. SetData stores both IDs and the car. A tab click calls InitData,
 * which fills the current and next level panels from SkillConfigManager and counts the player's
 * three required materials against the config. It then sets the _bEnough and _bSkillLevelFull
 * flags, the gold cost, and the button and red-dot state. OnClickLevelUpBtn relies on the flags,
 * cost and _curSelectID that the last InitData call left behind. OnUpdate times out the success
 * effects started by SetEffect and SetEffectTeshu.
 */
using UnityEngine;
using System.Linq;
using System;

public class UICarSkillLevelUpView : UIWindowViewBase
{
    /// <summary>
    /// Optional close target; its click handler is bound in OnStart only when it is assigned.
    /// </summary>
    [SerializeField] private GameObject closeSecond;

    [SerializeField]
    UILabel _lblCurLevel;

    [SerializeField]
    UILabel _lblAddLevel;

    [SerializeField]
    UILabel _lblCostGold;

    [SerializeField]
    UILabel _lblCardCount_1;

    [SerializeField]
    UILabel _lblCardCount_2;

    [SerializeField]
    UILabel _lblCardCount_3;

    [SerializeField]
    UILabel _lblCurSkillName;

    [SerializeField]
    UILabel _lblCurSkillLevel;

    [SerializeField]
    UILabel _lblCurSkillContent;

    [SerializeField]
    UILabel _lblAddSkillName;

    [SerializeField]
    UILabel _lblAddSkillLevel;

    [SerializeField]
    UILabel _lblAddSkillContent;

    [SerializeField]
    public GameObject _btnOK;

    [SerializeField]
    UIButton _btnAddCard_1;

    [SerializeField]
    UIButton _btnAddCard_2;

    [SerializeField]
    UIButton _btnAddCard_3;

    [SerializeField]
    UIButton _btnNormal; 

    [SerializeField]
    UIButton _btnSpecailBtn;

    [SerializeField]
    GameObject _objZheZhao_1;

    [SerializeField]
    GameObject _objZheZhao_2;

    [SerializeField]
    GameObject _objZheZhao_3;

    [SerializeField]
    GameObject _objEffct_1;

    [SerializeField]
    GameObject _objEffct_2;

    [SerializeField]
    GameObject _objEffct_3;
    [SerializeField]
    UILabel _lblLevelUpTxt;

    /// <summary>
    /// Car ID from SetData; used to look up the car name and sent with the level-up request.
    /// </summary>
    private int _carid;

    /// <summary>
    /// Gold needed for the next level, taken from the next level's config in InitData; left
    /// unchanged when the skill is already at its top level.
    /// </summary>
    private int _CostGold;

    /// <summary>
    /// Config ID of the normal skill's current level; replaced by that config's nextlevel when a
    /// normal level-up is sent.
    /// </summary>
    private int skillID_1;

    /// <summary>
    /// Same as skillID_1, for the special skill.
    /// </summary>
    private int skillID_2;

    /// <summary>
    /// ID last passed to InitData, i.e. the level shown as current; this is the ID sent to the
    /// server on level-up.
    /// </summary>
    private int _curSelectID;

    private string currskillname;

    private string currcarname;

    /// <summary>
    /// False when any of the three materials is short; starts true, so the material check passes
    /// until InitData has run.
    /// </summary>
    private bool _bEnough = true;

    /// <summary>
    /// True when the current skill config has no config for its nextlevel ID.
    /// </summary>
    private bool _bSkillLevelFull;

    public GameObject guideDefaultObj;

    /// <summary>
    /// Message shown after a level-up request; rebuilt by InitData only when a next level exists.
    /// </summary>
    private string flutterstr;
    [SerializeField]
    UISprite _bg1;
    [SerializeField]
    UISprite _bg2;
    [SerializeField]
    UISprite _bg3;

    [SerializeField]GameObject levelupredrot;
    [SerializeField]GameObject normalredrot1;
    [SerializeField]GameObject normalredrot2;
    [SerializeField]GameObject specialredrot1;
    [SerializeField]GameObject specialredrot2;

    [SerializeField]GameObject effect_ui_jinengqianghuachenggong;//技能强化
    [SerializeField]GameObject effect_ui_jinengqianghuachenggong_teshu;//技能强化特殊
    /// <summary>
    /// One countdown shared by both success effects; SetEffect and SetEffectTeshu each reset it to
    /// 2 seconds.
    /// </summary>
    private float effectDelay = 2f;//特效持续时间
    bool bEffect = false;
    bool bEffectTeshu = false;

    [SerializeField]GameObject _spBtnBGgray;
    [SerializeField]GameObject _spBtnTiaoJianBuzu;
    [SerializeField]
    UILabel _lblGoldSpecial;

    /// <summary>
    /// True while the special tab is selected; decides which stored skill ID advances on level-up.
    /// </summary>
    private bool Bspecial = false;

    /// <summary>
    /// Real time of the last accepted level-up click; clicks less than _limitClickTime (0.2 s)
    /// after it are dropped.
    /// </summary>
    private float _curClickTime;
    private float _limitClickTime = 0.2f;

    /// <summary>
    /// Stores the normal skill ID, special skill ID and car ID, and clears the special flag; no
    /// labels are filled, so InitData or a tab click is still needed to show data. If the car has
    /// no attribute entry, currcarname keeps its old value.
    /// </summary>
    public void SetData(int iParam1 , int iParam2 , int iParam3)
    {
        skillID_1 = iParam1;
        skillID_2 = iParam2;
        _carid = iParam3;
        Bspecial = false;
        var carAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_carid);
        if(carAttribute != null)
        {
            currcarname = carAttribute.name;
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
    }
    /// <summary>
    /// Deactivating before activating re-enables the effect object even if it is already showing;
    /// OnUpdate hides it once effectDelay runs out.
    /// </summary>
    public void SetEffect()
    {
        effect_ui_jinengqianghuachenggong.SetActive(false);
        bEffect = true;
        effectDelay = 2f;
        effect_ui_jinengqianghuachenggong.SetActive(true);
    }
    public void SetEffectTeshu()
    {
        effect_ui_jinengqianghuachenggong_teshu.SetActive(false);
        effectDelay = 2f;
        bEffectTeshu = true;
        effect_ui_jinengqianghuachenggong_teshu.SetActive(true);
    }
    /// <summary>
    /// Counts effectDelay down by frame time and, at zero, hides the effect in that branch and
    /// resets the timer to 2. Both branches subtract from the same timer, so while both effects are
    /// active it drops twice per frame.
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();
        if(bEffect)
        {
            effectDelay-=Time.deltaTime;
            if(effectDelay <= 0f)
            {
                effect_ui_jinengqianghuachenggong.SetActive(false);
                effectDelay = 2f;
                bEffect = false;
            }
        }
        if(bEffectTeshu)
        {
            effectDelay-=Time.deltaTime;
            if(effectDelay <= 0f)
            {
                effect_ui_jinengqianghuachenggong_teshu.SetActive(false);
                effectDelay = 2f;
                bEffectTeshu = false;
            }
        }
    }
    /// <summary>
    /// Registers this view with the guidance manager and binds every button's click handler.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UICarSkillLevelUp, this);
        UIEventListener.Get(_btnOK.gameObject).onClick = OnClickLevelUpBtn;
        UIEventListener.Get(_btnAddCard_1.gameObject).onClick = OnClickCard1Btn;
        UIEventListener.Get(_btnAddCard_2.gameObject).onClick = OnClickCard2Btn;
        UIEventListener.Get(_btnAddCard_3.gameObject).onClick = OnClickCard3Btn;
        UIEventListener.Get(_btnNormal.gameObject).onClick = OnClickNormalBtn;
        UIEventListener.Get(_btnSpecailBtn.gameObject).onClick = OnClickSpecailBtn;

        if(closeSecond!=null)
        {
            UIEventListener.Get(closeSecond).onClick = OnCloseSecond;
        }
    }

    void OnCloseSecond(GameObject go)
    {
        CloseSecondLevelUI();
    }

    /// <summary>
    /// Shows the normal skill: refreshes the panels for skillID_1, clears the special flag and
    /// tells UICarSkillLevelUpCtrl which skill is current. The three sprite swaps mark which tab is
    /// selected.
    /// </summary>
    private void OnClickNormalBtn(GameObject go)
    {
        InitData(skillID_1);
        Bspecial = false;
        UISingleton<UICarSkillLevelUpCtrl>.Instance._CurSkillID = skillID_1;

        _bg1.spriteName = "chejiangshengji_04_02";
        _bg2.spriteName = "chejiangshengji_13_2";
        _bg3.spriteName = "chejiangshengji_13_2";
    }

    /// <summary>
    /// Mirror of OnClickNormalBtn for skillID_2, setting the special flag instead.
    /// </summary>
    private void OnClickSpecailBtn(GameObject go)
    {
        InitData(skillID_2);
        Bspecial = true;
        UISingleton<UICarSkillLevelUpCtrl>.Instance._CurSkillID = skillID_2;

        _bg1.spriteName = "chejiangshengji_04";
        _bg2.spriteName = "chejiangshengji_13";
        _bg3.spriteName = "chejiangshengji_13";
    }
    // 设置升级按钮红点
    public void SetBtn_levelupRedRot(bool active)
    {
        levelupredrot.SetActive(active);
    }
    //设置普通技能红点
    public void SetBtn_normalRedRot(bool active)
    {
        normalredrot1.SetActive(active);
        normalredrot2.SetActive(active);
    }
    //设置特殊技能红点
    public void SetBtn_specialRedRot(bool active)
    {
        specialredrot1.SetActive(active);
        specialredrot2.SetActive(active);
    }
    /// <summary>
    /// All three material buttons do the same thing: put the car shop in material mode and open it
    /// through UIViewMgr.
    /// </summary>
    private void OnClickCard1Btn(GameObject go)
    {
        UISingleton<CarsShopCtrl>.Instance.SetShopType(shoptype.material);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarsShopView);
    }

    private void OnClickCard2Btn(GameObject go)
    {
        UISingleton<CarsShopCtrl>.Instance.SetShopType(shoptype.material);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarsShopView);
    }

    private void OnClickCard3Btn(GameObject go)
    {
        UISingleton<CarsShopCtrl>.Instance.SetShopType(shoptype.material);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UICarsShopView);
    }

    /// <summary>
    /// Checks run in a fixed order and stop at the first failure: top level reached (message 46),
    /// materials short (message 43), then gold below _CostGold (prompt box). Example: with
    /// _CostGold 500 and 300 gold, the prompt box opens and nothing is sent.
    /// </summary>
    void OnClickLevelUpBtn(GameObject go)
    {
        // Uses real time, so two taps within 0.2 s send only one request.
        if (Time.realtimeSinceStartup - _curClickTime < _limitClickTime)
            return;

        _curClickTime = Time.realtimeSinceStartup;

        if (_bSkillLevelFull)
        {
            UISingleton<MessageCtrl>.Instance.Show(46, UIMessageType.none);
            return;
        }
        if (!_bEnough)
        {
            UISingleton<MessageCtrl>.Instance.Show(43, UIMessageType.OKBtn);
            return;
        }
        if (CoreGame.Instance.ClientPlayerInstance.gold < _CostGold)
        {
            UISingleton<PromptboxCtrl>.Instance.SetData(1, 0);
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            return;
   
        }
        // Advances the selected tab's stored ID to the next level config, so the next InitData for
        // that tab shows the upgraded level.
        if (Bspecial)
        {
            var cfg = SingletonTable<SkillConfigManager>.Instance.GetItem(skillID_2);
            skillID_2 = cfg.nextlevel;
        }
        else 
        {
            var cfg = SingletonTable<SkillConfigManager>.Instance.GetItem(skillID_1);
            skillID_1 = cfg.nextlevel;
        } 
        SetMaterialConsume(_curSelectID);
        // Sends _curSelectID, the level that was shown as current, not the advanced skill ID.
        ZalviTix.NetRequest.Send_Car_Skill_LevelUp(_carid, _curSelectID);
        ClientLog.Instance.LogError(_curSelectID+"       _curSelectID!!!!");
        // Shows the damage message that InitData built for the next level.
        UISingleton<FlutterCharacterCtrl>.Instance.Show(flutterstr);
    }

    private void SetMaterialConsume(int Id)
    {
        var carAttribute = SingletonTable<SkillConfigManager>.Instance.GetItem(Id);
        if (carAttribute == null)
            return;

        string cardMaterial_1 = carAttribute.materialA;
        string cardMaterial_2 = carAttribute.materialB;
        string cardMaterial_3 = carAttribute.materialC;

        string[] temp_1 = cardMaterial_1.Split(',');
        string[] temp_2 = cardMaterial_2.Split(',');
        string[] temp_3 = cardMaterial_3.Split(',');
    }

    /// <summary>
    /// Fills both panels and all requirement state for one skill level ID. If the ID has no config,
    /// it returns at once; only _bEnough (reset to true) and _curSelectID change, and labels and
    /// other flags keep their previous values.
    /// </summary>
    public void InitData(int skillid)
    {
        _bEnough = true;
        _curSelectID = skillid;

        var skillATTRBUTE = SingletonTable<SkillConfigManager>.Instance.GetItem(skillid);
        if (skillATTRBUTE == null)
            return;
        currskillname = skillATTRBUTE.name;
        string curSkillName = skillATTRBUTE.name; string curSkillLv = skillATTRBUTE.level.ToString(); string curSkillContent = skillATTRBUTE.dscr;


        if (null != _lblCurSkillName)
            _lblCurSkillName.text = curSkillName;

        if (null != _lblCurSkillLevel)
            _lblCurSkillLevel.text = curSkillLv;

        if (_lblCurLevel != null)
            _lblCurLevel.text = curSkillLv;

        if (null != _lblCurSkillContent)
            _lblCurSkillContent.text = curSkillContent;

        // nextlevel is another config ID; having no config for it means the skill is at its top
        // level.
        int nextlevel = skillATTRBUTE.nextlevel;

        var nextSkillAttribute = SingletonTable<SkillConfigManager>.Instance.GetItem(nextlevel);
        if (nextSkillAttribute == null)
            _bEnough = false;
        

        if ( nextSkillAttribute!= null && skillATTRBUTE != null)
        {
            flutterstr = string.Format("[FF5A1D]技能威力提高到[-][2BFF84]{0}[-][FF5A1D]，效果增强了！[-]", nextSkillAttribute.damage);
        }
            

        // Cost and gold labels update only when a next level exists, so at the top level they keep
        // their previous values; _lblGoldSpecial is written under the _lblCostGold null check.
        if (null != _lblCostGold && nextSkillAttribute != null)
        {
            _CostGold = nextSkillAttribute.gold;
            _lblGoldSpecial.text = nextSkillAttribute.gold.ToString();
            _lblCostGold.text = nextSkillAttribute.gold.ToString();
        }

        // At the top level the next panel falls back to the current config; the level-up button is
        // hidden and the grey background is shown in its place.
        if (nextSkillAttribute == null)
        {
            _bSkillLevelFull = true;
            nextSkillAttribute = SingletonTable<SkillConfigManager>.Instance.GetItem(skillid);
            _spBtnBGgray.SetActive(true);
            _btnOK.SetActive(false);
        }
        else
        {
            _spBtnBGgray.SetActive(false);
            _btnOK.SetActive(true);
            _bSkillLevelFull = false;
        }

        string curSkillName_1 = nextSkillAttribute.name;
        string curSkillLv_1 = nextSkillAttribute.level.ToString();
        string curSkillContent_1 = nextSkillAttribute.dscr;

        // Each material string holds id,count. For example, 1001,5 means five of material 1001 are
        // needed. A string without a comma makes the [1] index below throw, and a non-numeric part
        // makes int.Parse throw.
        string cardMaterial_1 = nextSkillAttribute.materialA;
        string cardMaterial_2 = nextSkillAttribute.materialB;
        string cardMaterial_3 = nextSkillAttribute.materialC;

        if (null != _lblAddSkillName)
            _lblAddSkillName.text = curSkillName_1;

        if (null != _lblAddSkillLevel)
            _lblAddSkillLevel.text = curSkillLv_1;

        if (_lblAddLevel != null)
            _lblAddLevel.text = curSkillLv_1;

        if (null != _lblAddSkillContent)
            _lblAddSkillContent.text =  curSkillContent_1;

        string[] temp_1 = cardMaterial_1.Split(',');
        string[] temp_2 = cardMaterial_2.Split(',');
        string[] temp_3 = cardMaterial_3.Split(',');

        string count_1 = temp_1[1];
        string count_2 = temp_2[1];
        string count_3 = temp_3[1];

        string materialhave_1 = "0";
        string materialhave_2 = "0";
        string materialhave_3 = "0";

        // Held amounts stay at 0 for any required material the player does not own; otherwise each
        // owned material is matched by ID against the three required IDs.
        if (CoreGame.Instance.ClientPlayerInstance.GetAllMaterials() != null)
        {
            stMaterial[] stMaterialArray = CoreGame.Instance.ClientPlayerInstance.GetAllMaterials().Values.ToArray();
            if (stMaterialArray == null || stMaterialArray.Length == 0)
            {
                materialhave_1 = "0";
                materialhave_2 = "0";
                materialhave_3 = "0";
            }
            else
            {
                for (int i = 0; i < stMaterialArray.Length; i++)
                {
                    if (stMaterialArray[i].id == int.Parse(temp_1[0]))
                        materialhave_1 = stMaterialArray[i].num.ToString();
                    if (stMaterialArray[i].id == int.Parse(temp_2[0]))
                        materialhave_2 = stMaterialArray[i].num.ToString();
                    if (stMaterialArray[i].id == int.Parse(temp_3[0]))
                        materialhave_3 = stMaterialArray[i].num.ToString();
                }
            }
        }
        else
        {
            ClientLog.Instance.Log("GlobalDataMgr.Insance.stMaterialDic is null");
        }

        int Materialhave1 = int.Parse(materialhave_1);
        int Materialhave2 = int.Parse(materialhave_2);
        int Materialhave3 = int.Parse(materialhave_3);
        int Materialcount_1 = int.Parse(count_1);
        int Materialcount_2 = int.Parse(count_2);
        int Materialcount_3 = int.Parse(count_3);
        // A required count of 0 hides that slot's effect object; the mask object is hidden in both
        // branches.
        if (Materialcount_1 == 0)
        {
            _objZheZhao_1.SetActive(false); 
            _objEffct_1.SetActive(false);
        }
        else
        {
            _objZheZhao_1.SetActive(false);
            _objEffct_1.SetActive(true);
        }

        if (Materialcount_2 == 0)
        {
            _objZheZhao_2.SetActive(false); 
            _objEffct_2.SetActive(false);
        }
        else
        {
            _objZheZhao_2.SetActive(false);
            _objEffct_2.SetActive(true);
        }

        if (Materialcount_3 == 0)
        {
            _objZheZhao_3.SetActive(false); 
            _objEffct_3.SetActive(false);
        }
        else
        {
            _objZheZhao_3.SetActive(false);
            _objEffct_3.SetActive(true);
        }

        // This overwrites the false set earlier when no next level existed, so from here _bEnough
        // reflects only the material counts. Example: needing 5/2/0 while holding 5/1/0 gives
        // false, because the second material is short.
        if (Materialhave1 < Materialcount_1 || Materialhave2 < Materialcount_2 || Materialhave3 < Materialcount_3)
            _bEnough = false;
        else
            _bEnough = true;
        
        // Shows held/required, e.g. 3/5; the colour switches to the red value when held is below
        // required.
        if (null != _lblCardCount_1)
        {
            _lblCardCount_1.text = materialhave_1 + "/" + count_1;
            if (int.Parse(materialhave_1) < int.Parse(count_1))
                _lblCardCount_1.color = new Color(255f, 0f, 0f);
            else
                _lblCardCount_1.color = new Color(255f, 255f, 255f);
        }

        if (null != _lblCardCount_2)
        {
            _lblCardCount_2.text = materialhave_2 + "/" + count_2;
            if (int.Parse(materialhave_2) < int.Parse(count_2))
                _lblCardCount_2.color = new Color(255f, 0f, 0f);
            else
                _lblCardCount_2.color = new Color(255f, 255f, 255f);
        }

        if (null != _lblCardCount_3)
        {
            _lblCardCount_3.text = materialhave_3 + "/" + count_3;
            if (int.Parse(materialhave_3) < int.Parse(count_3))
                _lblCardCount_3.color = new Color(255f, 0f, 0f);
            else
                _lblCardCount_3.color = new Color(255f, 255f, 255f);
        }
        // The conditions-not-met marker appears only when materials are short, a next level exists
        // and gold is also short; if any one of these fails, it is hidden.
        if (!_bEnough && !_bSkillLevelFull && CoreGame.Instance.ClientPlayerInstance.gold < _CostGold)
        {
            _spBtnTiaoJianBuzu.SetActive(true);
        }
        else
        {
            _spBtnTiaoJianBuzu.SetActive(false);
        }
        // The red dot shows only when materials suffice, a next level exists and gold covers
        // _CostGold, which is the case where OnClickLevelUpBtn passes its checks.
        SetBtn_levelupRedRot(_bEnough && !_bSkillLevelFull&&!(CoreGame.Instance.ClientPlayerInstance.gold < _CostGold));
    }

    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
    }
  
    protected override void OnOpen()
    {
    }
}
