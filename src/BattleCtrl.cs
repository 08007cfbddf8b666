/*
 * Drives the in-battle HUD for the local player's car. It keeps the match mode, skill cooldown
 * deadlines, score, ranking, team kills and story-task data, and pushes them into UIBattleView
 * whenever one is attached. Mode setters and data updates that arrive before the window exists
 * only store their values. GetUIWindowViewBase, the load callback passed by OpenView, later wires
 * touch controls onto the skill buttons and replays the stored state. Each skill button runs an
 * aim callback and then a release callback; the release checks OnbExecute, a pending cancel, MP
 * cost and a Time.time deadline before asking the car to cast, and the car's SetMomentCDTime and
 * SetSpecialSkillCDTime callbacks set the next deadline.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using DG.Tweening;
using ZalviTix;

public class BattleCtrl : UISingleton<BattleCtrl>, ISystemCtrl
{
    /// <summary>
    /// Null while the battle window is closed and reset by ResetDataEmpty; many methods return
    /// early on null so that match data can arrive before the window loads.
    /// </summary>
    public UIBattleView m_UIBattleView;

    List<GameObject> RankinglistPanelObjList = new List<GameObject>();

    public UpdateMoveJoystick updateMoveJoystick;

    /// <summary>
    /// Set to true only when GetUIWindowViewBase finishes wiring a newly loaded view.
    /// </summary>
    public bool bStartGame;

    float m_startCDtime;

    bool m_startCD;

    short CDIndex;

    public List<int> m_OwnSkills;

    int CurrCpylevelId;

    public int _curGoldCount = 100;

    public int _curDimCount = 0;

    battletype _battletype;

    /// <summary>
    /// False means a battletype_* setter ran while no view existed, so GetUIWindowViewBase must
    /// still apply _battletype to the view. True means the setter already applied it.
    /// </summary>
    bool bInitType = true;

    /// <summary>
    /// Readiness of the self-blast skill as last reported through SetSelfBlastSkill, where 1 means
    /// ready; OnPlaySelfBlastSkillSkill3 flutters the button instead of casting while this is
    /// false.
    /// </summary>
    bool bSelfBlastSkill;

    /// <summary>
    /// Shared gate for the moment-move skill and for backing off, toggled through SetTouchMoment;
    /// ResetDataEmpty sets it back to true for the next battle.
    /// </summary>
    bool bTouchMoment = true;

    /// <summary>
    /// Held state of the left and right back-off buttons; reversing stays on while either one is
    /// held.
    /// </summary>
    bool bLeftBack;

    bool bRightBack;

    /// <summary>
    /// Cooldown length for skill 2. OnPlaySpecialSkill replaces it with CarData.SkillCDTime
    /// whenever a config is found, and SetSpecialSkillCDTime adds it to Time.time to form
    /// _WaitSpecialSkillCDTime.
    /// </summary>
    float _SpecialSkillTime = 1.5f;

    /// <summary>
    /// Cached on the first release of skill 3 and then reused for every MP check.
    /// </summary>
    SkillConfig _Skill3Config;

    Vector3 boxposition;

    /// <summary>
    /// Time.time value before which skill 2 is still cooling down; it starts at 0, so the first
    /// cast is never blocked by it.
    /// </summary>
    float _WaitSpecialSkillCDTime;

    SkillConfig _SpecialSkillConfig;

    /// <summary>
    /// Cooldown shown on the moment button. OnPlayMomentMove overwrites it with the config's
    /// cdtime, and SetMomentCDTime passes it to the view.
    /// </summary>
    float _MomentCDTime = 1.5f;

    /// <summary>
    /// Time.time deadline for the moment skill. Taps before this time flutter the button instead of
    /// casting.
    /// </summary>
    float _WaitMomentCDTime;

    SkillConfig _MomentSkillConfig;

    /// <summary>
    /// Runs the five-second countdown in GuildUpdate. OpenUpgrade starts it outside guide mode, and
    /// CloseUpgrade or the countdown's end stops it.
    /// </summary>
    bool bStartGuild;

    /// <summary>
    /// Seconds left in that countdown; it is reset to 5 each time the countdown reaches zero.
    /// </summary>
    float intervaltimestop = 5f;

    public syn_teampk Teampk;

    public s2c_selfbattleinfo BattleInfo;

    /// <summary>
    /// Ranking entries in the order received. Position i gives rank i + 1 in GetRank and selects
    /// the i-th row in RefreshGridItem.
    /// </summary>
    List<battlerankdata> listi;

    int _gameLimit;

    /// <summary>
    /// Wall-clock end of a timed match, computed by SetFindshTime and read by StartLimit.
    /// </summary>
    System.DateTime TargetTime;

    /// <summary>
    /// Queue of pending battle tips. Only the entry that makes the list one long is sent to the
    /// view here.
    /// </summary>
    public List<BattleTipsData> _battletipsLst = new List<BattleTipsData>();

    /// <summary>
    /// Set when SetOperationRoot is called with gamerover true. From then on, further
    /// SetOperationRoot calls are ignored until ResetDataEmpty clears it.
    /// </summary>
    bool _gameover;

    /// <summary>
    /// One queued tip: two integer parameters plus a type code, passed unchanged to
    /// UIBattleView.PlayBattleTipsUI.
    /// </summary>
    public class BattleTipsData
    {
        public int param1;
        public int param2;
        public int type;
    }

    List<SkillConfig> _skillConfigs = new List<SkillConfig>();

    /// <summary>
    /// Copy-level id. While it is non-zero, UpdateTask uses it to load _copylevelInfo lazily;
    /// UnloadData sets it back to 0.
    /// </summary>
    public int LevelID = 0;
    CopylevelInfo _copylevelInfo;

    /// <summary>
    /// Latest car and task messages for career mode. They are kept even without a view so
    /// GetUIWindowViewBase can replay them.
    /// </summary>
    s2c_cpy_using_car _cCpyUsingCar;
    s2c_cpy_task _cCpyTask;

    /// <summary>
    /// Registers the quit and camera button handlers on the UI dispatcher. Dispose removes the same
    /// two, so any event added here must also be removed there.
    /// </summary>
    public BattleCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIBattleView_quitbureaubtn", OnQuitBureau);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIBattleView_cameraviewbtn", OnCameraview);
    }

    /// <summary>
    /// Toggles the camera between low and high. It stores the choice in PlayerPrefs under
    /// Prefs_CameraAngle, rotates the button icon to 0 or 90 degrees and reapplies the angle to the
    /// car. Angles other than low and high are left unchanged.
    /// </summary>
    private void OnCameraview(object[] p)
    {
        if (CoreGame.Instance.ClientPlayerInstance.gCameraAngle == CameraAngle.low)
        {
            PlayerPrefs.SetInt("Prefs_CameraAngle", (int)(CameraAngle.high));
            CoreGame.Instance.ClientPlayerInstance.SetCameraAngel(CameraAngle.high);
            m_UIBattleView.SetCameraviewbtn(90f);
            SetCameraAngle();
        }
        else if (CoreGame.Instance.ClientPlayerInstance.gCameraAngle == CameraAngle.high)
        {
            PlayerPrefs.SetInt("Prefs_CameraAngle", (int)(CameraAngle.low));
            CoreGame.Instance.ClientPlayerInstance.SetCameraAngel(CameraAngle.low);
            m_UIBattleView.SetCameraviewbtn(0f);
            SetCameraAngle();
        }

        // Any camera toggle counts as completing the finger guide, so the following
        // SetFingerguidebtn hides the hint.
        CoreGame.Instance.ClientPlayerInstance.SetbCpyChapterIdGuide(true);
        SetFingerguidebtn();
    }

    /// <summary>
    /// Shows the finger hint only in career mode, on level 10101, while the player has not yet used
    /// the camera button; every other case hides it.
    /// </summary>
    private void SetFingerguidebtn()
    {
        if (m_UIBattleView == null)
            return;
        
        if(CoreGame.Instance.curMode() == battletype.BATTLETYPE_CareerMode)
        {
            if (CurrCpylevelId == 10101 && !CoreGame.Instance.ClientPlayerInstance.bCpyChapterIdGuide)
            {
                m_UIBattleView.SetFingerguidebtn(true);
            }
            else
            {
                m_UIBattleView.SetFingerguidebtn(false);
            }
        }
        else
        {
            m_UIBattleView.SetFingerguidebtn(false);
        }
        
        
    }

    public void SetCurrCpylevelId(int id)
    {
        CurrCpylevelId = id;
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    /// <param name="p"></param>
    private void OnQuitBureau(object[] p)
    {
        UISingleton<SetupCtrl>.Instance.SetbOutside(false);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UISetupView);
    }

    /// <summary>
    /// Called once per countdown tick. For example, ticks of 3, 2 and 1 each show the number and
    /// play the countdown sound, and the tick of 0 starts the match.
    /// </summary>
    public void OnBattleCDTime(int cdtime)
    {
        if (m_UIBattleView == null)
        {
            return;
        }

        m_UIBattleView.OnShowStartCDTime(cdtime);

        // Zero or a negative value ends the countdown: it plays the start sound, tells the game
        // logic the game has begun (which lets OnbExecute pass) and hides the countdown root.
        if(cdtime <= 0)
        {
            SoundTools.PlaySound(SOUND_ID.SOUND_ID_STARTDOWN,false,1.0f);
            CoreGame.Instance.GameLogicInstance.SetGameBegin(true);
            m_UIBattleView.BattleCDRoot.SetActive(false);
        }
        else
        {
            SoundTools.PlaySound(SOUND_ID.SOUND_ID_ONETWOTHREE, false, 1.0f);
        }
    }

    /// <summary>
    /// Per-frame hook that GetUIWindowViewBase installs on the view; it only advances the
    /// GuildUpdate countdown.
    /// </summary>
    private void OnUpdate()
    {
        GuildUpdate();
    }

    /// <summary>
    /// Runs once the battle window has loaded. It caches the view and joystick, hooks the per-frame
    /// update, applies any mode chosen before the window existed and replays that mode's data,
    /// resets self-blast to not ready, syncs the camera button and camera, attaches touch controls,
    /// and refreshes ranking, score, skill icons and the finger hint.
    /// </summary>
    public void GetUIWindowViewBase(GameObject obj)
    {
        m_UIBattleView = obj.GetComponent<UIBattleView>();
        m_UIBattleView.OnUpdateCallBack = this.OnUpdate;
        updateMoveJoystick = m_UIBattleView.updateMoveJoystick;

        if (!bInitType)
        {
            m_UIBattleView.SetModel((int)_battletype);

            // Gold, limit and guide modes have nothing to replay; career mode replays the stored
            // car and task messages; every other mode redraws team kills.
            if (_battletype == battletype.BATTLETYPE_GOLDMODE || _battletype == battletype.BATTLETYPE_LIMIT || _battletype == battletype.BATTLETYPE_GUIDEMODE)
            {

            }
            else if(_battletype == battletype.BATTLETYPE_CareerMode)
            {
                UpdateUsingCar(_cCpyUsingCar);
                UpdateTask(_cCpyTask);
            }
            else
            {
                RefreshTeampk();
            }
            
        }

        // A fresh view starts with self-blast not ready until the game reports otherwise.
        SetSelfBlastSkill(0);

        if (CoreGame.Instance.ClientPlayerInstance.gCameraAngle == CameraAngle.low)
        {
            m_UIBattleView.SetCameraviewbtn(0f);
        }
        else if (CoreGame.Instance.ClientPlayerInstance.gCameraAngle == CameraAngle.high)
        {
            m_UIBattleView.SetCameraviewbtn(90f);
        }

        //camera修改
        if(CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour != null)
        CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOwner.InitCamera();

        // AddComponent runs on each call, so every newly loaded view gets exactly one set of aim
        // controls as long as this method runs once per view.
        OnETCJoystickOperation();

        bStartGame = true;

        m_UIBattleView.BattleCDRoot.SetActive(false);

        RefreshGridItem();

        RefreshScoreAndKilloNum();

        OnShowSkillIcon();
        SetFingerguidebtn();
    }

    public void SetWave(int curwave, int titlewave)
    {
        if (null == m_UIBattleView)
            return;

        m_UIBattleView.SetWave(curwave, titlewave);
    }

    /// <summary>
    /// Each battletype_* setter records the mode. With no view it defers through bInitType = false;
    /// otherwise it applies the mode immediately.
    /// </summary>
    public void battletype_limit()
    {
        _battletype = battletype.BATTLETYPE_LIMIT;

        if (m_UIBattleView == null)
        {
            bInitType = false;
        }
        else
        {
            bInitType = true;
            m_UIBattleView.SetModel((int)_battletype);
        }
    }

    /// <summary>
    /// Team and entertainment modes also redraw the team kill bars when a view is present.
    /// </summary>
    public void battletype_team()
    {
        _battletype = battletype.BATTLETYPE_TEAM;

        if (m_UIBattleView == null)
        {
            bInitType = false;
        }
        else
        {
            bInitType = true;
            m_UIBattleView.SetModel((int)_battletype);
            RefreshTeampk();
        }
    }

    public void battletype_entertainment()
    {
        _battletype = battletype.BATTLETYPE_ENTERTAINMENT;

        if (m_UIBattleView == null)
        {
            bInitType = false;
        }
        else
        {
            bInitType = true;
            m_UIBattleView.SetModel((int)_battletype);
            RefreshTeampk();
        }
    }

    public void battletype_guidemode()
    {
        _battletype = battletype.BATTLETYPE_GUIDEMODE;

        if (m_UIBattleView == null)
        {
            bInitType = false;
        }
        else
        {
            bInitType = true;
            m_UIBattleView.SetModel((int)_battletype);
        }
    }

    public void battletype_careermode()
    {
        _battletype = battletype.BATTLETYPE_CareerMode;

        if (m_UIBattleView == null)
        {
            bInitType = false;
        }
        else
        {
            bInitType = true;
            m_UIBattleView.SetModel((int)_battletype);
        }
    }

    public void battletype_goldmode()
    {
        _battletype = battletype.BATTLETYPE_GOLDMODE;

        if (m_UIBattleView == null)
        {
            bInitType = false;
        }
        else
        {
            bInitType = true;
            m_UIBattleView.SetModel((int)_battletype);
        }
    }

    /// <summary>
    /// Reads the local car's skill list: index 0 is the moment skill and index 1 is the special
    /// skill. It fills their names and icons and adds the self-blast skill from the car's skill
    /// manager.
    /// </summary>
    public void OnShowSkillIcon()
    {
        if (m_UIBattleView == null)
        {
            return;
        }

        CarEventLogic Clientcar = CoreGame.Instance.GameLogicInstance.GetCar(CoreGame.Instance.ClientPlayerInstance.playerID);
        // Copied into a new list so that later casts can read the skill ids without touching the
        // car's data.
        m_OwnSkills = new List<int>(Clientcar.CarData.skills);
        if (m_OwnSkills.Count > 0)
        {
            int skill_id = m_OwnSkills[0];
            _MomentSkillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(skill_id);
            m_UIBattleView.SetMomentMoveName(_MomentSkillConfig.name);
        }

        if (m_OwnSkills.Count > 1)
        {
            int skill_id = m_OwnSkills[1];
            SkillConfig skillconfig = SingletonTable<SkillConfigManager>.Instance.GetItem(skill_id);
            if (skillconfig != null)
            {
                m_UIBattleView.SetSpecialSkillName(skillconfig.name);
                m_UIBattleView.SetbtnSpecialSkillSprite(skillconfig.icon);
            }
        }

        //自爆技能
        SkillConfig Selfblastskillconfig = SingletonTable<SkillConfigManager>.Instance.GetItem(Clientcar.m_CarSkillOperationMgr.m_ReleaseSBlastSkill);
        if (Selfblastskillconfig != null)
        {
            m_UIBattleView.SetSelfBlastSkillName(Selfblastskillconfig.name);
            m_UIBattleView.SetSelfBlastSkillSprite(Selfblastskillconfig.icon);
        }
    }

    /// <summary>
    /// Attaches a SkillAimTouchCotrol to each skill button. The click callback starts aiming and
    /// shows the aim area, the use callback releases the skill, and MoveKuai moves the aim marker.
    /// Self-blast has no marker, and the cancel button gets a SkillAimCancel.
    /// </summary>
    void OnETCJoystickOperation()
    {
        SkillAimTouchCotrol skillAimControl = m_UIBattleView.btnMomentMove.AddComponent<SkillAimTouchCotrol>();
        skillAimControl.OnUseSkillCallBack += this.OnPlayMomentMove;
        skillAimControl.OnClickSkillCallBack += this.OnMomentMove;
        skillAimControl.MoveKuai += m_UIBattleView.Set_Skill1_Kuai_Posstion;

        SkillAimTouchCotrol skillAimControl_2 = m_UIBattleView.btnSpecialSkill2.AddComponent<SkillAimTouchCotrol>();
        skillAimControl_2.OnUseSkillCallBack += this.OnPlaySpecialSkill;
        skillAimControl_2.OnClickSkillCallBack += this.OnSpecialSkill;
        skillAimControl_2.MoveKuai += m_UIBattleView.Set_Skill2_Kuai_Posstion;

        SkillAimTouchCotrol skillAimControl_3 = m_UIBattleView.btnSpecialSkill3.AddComponent<SkillAimTouchCotrol>();
        skillAimControl_3.OnUseSkillCallBack += this.OnPlaySpecialSkill3;
        skillAimControl_3.OnClickSkillCallBack += this.OnSpecialSkill3;
        skillAimControl_3.MoveKuai += m_UIBattleView.Set_Skill3_Kuai_Posstion;

        SkillAimTouchCotrol SelfBlastSkill = m_UIBattleView.btnSelfBlastSkill.AddComponent<SkillAimTouchCotrol>();
        SelfBlastSkill.OnUseSkillCallBack += this.OnPlaySelfBlastSkillSkill3;
        SelfBlastSkill.OnClickSkillCallBack += this.OnSelfBlastSkillSkill3;

        m_UIBattleView.btnCanelSkill.AddComponent<SkillAimCancel>();
    }

    /// <summary>
    /// Aim phase of self-blast: records the skill as the one currently aimed and shows its aim area
    /// on the car.
    /// </summary>
    void OnSelfBlastSkillSkill3()
    {
        //正在瞄准自爆技能
        if(CoreGame.Instance.GameLogicInstance.CarOwner != null)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner._CurAimSkillID = CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.m_ReleaseSBlastSkill;
        }
        if(CoreGame.Instance.GameLogicInstance.CarOwner != null && CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr != null)
            CoreGame.Instance.GameLogicInstance.CarOwner.ShowSkillAimArea(CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.m_ReleaseSBlastSkill);
    }

    /// <summary>
    /// Release phase of self-blast. It first clears the button effect and the cancel button, then
    /// drops the cast if the touch ended on cancel, then applies the gameplay, operability and
    /// readiness checks before casting.
    /// </summary>
    void OnPlaySelfBlastSkillSkill3()
    {
        //释放自爆技能
        m_UIBattleView.DealSkill_3_Btn_effect(false);

        m_UIBattleView.SetbtnCanelSkill(false);

        // The cancel flag is consumed here, so only this one release is skipped and the next
        // release of any skill behaves normally.
        if (CoreGame.Instance.GameLogicInstance.CarOwner != null && CoreGame.Instance.GameLogicInstance.CarOwner._bTouchCancel)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner._bTouchCancel = false;
            return;
        }

        if (!OnbExecute())
            return;

        //新手引导
        UIGuidanceMgr.Instance.OnClickSkillBtn();
        if (!CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.bCarCanOperation)
            return;

        if (CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr == null)
            return;

        // Not ready: the button flutters with code 29 and nothing is cast.
        if (!bSelfBlastSkill)
        {
            m_UIBattleView.SetFlutter(m_UIBattleView.btnSelfBlastSkill, 29);
            return;
        }
        // Casting clears the ready effect and puts the button back into cooldown display until
        // SetSelfBlastSkill(1) arrives again.
        m_UIBattleView.SetSelfBlastEffect(false);
        m_UIBattleView.SetBtnSelfBlastCDTime(true);
        CoreGame.Instance.GameLogicInstance.CarOwner.OnReleaseSelfBlastSkill();
    }

    /// <summary>
    /// Left and right back-off buttons each update their own flag and then re-evaluate together.
    /// Releasing one button while the other is still held keeps the car reversing.
    /// </summary>
    void OnStayPressLeftBackOff(bool obj)
    {
        bLeftBack = obj;
        if (!bLeftBack && !bRightBack)
        {
            OnStayPressBackOff(false);
        }
        else
        {
            OnStayPressBackOff(true);
        }
    }

    void OnStayPressRightBackOff(bool obj)
    {
        bRightBack = obj;
        if(!bLeftBack && !bRightBack)
        {
            OnStayPressBackOff(false);
        }
        else
        {
            OnStayPressBackOff(true);
        }
    }

    /// <summary>
    /// Turns reverse on or off on the car. It is skipped entirely while bTouchMoment is false or
    /// while OnbExecute fails. Turning reverse on also notifies the guidance unless guidance has
    /// stopped.
    /// </summary>
    void OnStayPressBackOff(bool obj)
    {
        if (!bTouchMoment)
        {
            return;
        }

        if (!OnbExecute())
            return;

        if (obj)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.SetBackCarReverse(true);
            if (!UIGuidanceMgr.StopGuidance)
            {
                UIGuidanceMgr.Instance.OnCarBack();
            }
        }
        else
        {
            CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.SetBackCarReverse(false);
        }
    }

    /// <summary>
    /// Common gate for input. It passes only when game logic, the owner car and its behaviour
    /// exist, the car is not dead and the start countdown has finished.
    /// </summary>
    bool OnbExecute()
    {
        if (CoreGame.Instance.GameLogicInstance == null)
        {
            return false;
        }

        if (CoreGame.Instance.GameLogicInstance.CarOwner == null)
        {
            return false;
        }

        if (CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour == null)
        {
            return false;
        }

        if (CoreGame.Instance.GameLogicInstance.CarOwner.m_CarDeath)
        {
            return false;
        }

        if(!CoreGame.Instance.GameLogicInstance.bGameBegin)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Calls into the car's operation manager without any null checks, so it relies on the car
    /// still existing.
    /// </summary>
    void OnLeavePressRotate()
    {
        CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.OnLeaveRotateCarOperation();
    }

    /// <summary>
    /// Rotates the car while a side is pressed, passing -1 for left and 1 for right with the same
    /// other arguments. Any other press state does nothing.
    /// </summary>
    void OnPressCallBack(TouchControlOperation.PressState state)
    {

        if (!OnbExecute())
            return;

        if(state == TouchControlOperation.PressState.left)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.OnRotateCarOperation(-1,1.0f,90);
        }
        else if(state == TouchControlOperation.PressState.right)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.OnRotateCarOperation(1, 1.0f, 90);
        }

    }

    public void SetTouchMoment(bool touch)
    {
        bTouchMoment = touch;
    }

    /// <summary>
    /// Aim phase of skill 3: highlights the button, records skill 3 as the aimed skill and shows
    /// its aim area. OnSpecialSkill and OnMomentMove do the same for skills 2 and 1.
    /// </summary>
    public void OnSpecialSkill3()
    { 
        m_UIBattleView.DealSkill_3_Btn_effect(true);

        //正在释放技能3
        if (CoreGame.Instance.GameLogicInstance.CarOwner != null)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner._CurAimSkillID = CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.m_SkillId3;
        }
        if (CoreGame.Instance.GameLogicInstance.CarOwner != null && CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr != null)
            CoreGame.Instance.GameLogicInstance.CarOwner.ShowSkillAimArea(CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.m_SkillId3);
    }
    public void OnSpecialSkill()
    {       
        m_UIBattleView.DealSkill_2_Btn_effect(true);
        //正在释放技能2
        if (CoreGame.Instance.GameLogicInstance.CarOwner != null)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner._CurAimSkillID = CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.m_SkillId2;
        }
        if (CoreGame.Instance.GameLogicInstance.CarOwner != null && CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr != null)
            CoreGame.Instance.GameLogicInstance.CarOwner.ShowSkillAimArea(CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.m_SkillId2);
    }
    public void OnMomentMove()
    {    
        m_UIBattleView.DealSkill_1_Btn_effect(true);
        if (CoreGame.Instance.GameLogicInstance.CarOwner != null)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner._CurAimSkillID = CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.m_SkillId1;
        }
        if (CoreGame.Instance.GameLogicInstance.CarOwner != null && CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr != null)
            CoreGame.Instance.GameLogicInstance.CarOwner.ShowSkillAimArea(CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.m_SkillId1);
    }

    /// <summary>
    /// Release phase of skill 3. Unlike the other release handlers, it checks that the skill
    /// manager exists before it consumes the cancel flag.
    /// </summary>
    void OnPlaySpecialSkill3()
    {   
        m_UIBattleView.Hide_Skill3_Kuai();
        m_UIBattleView.DealSkill_3_Btn_effect(false);
        m_UIBattleView.SetbtnCanelSkill(false);

        if (CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr == null)
            return;

        if (CoreGame.Instance.GameLogicInstance.CarOwner != null && CoreGame.Instance.GameLogicInstance.CarOwner._bTouchCancel)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner._bTouchCancel = false;
            return;
        }

        if (!OnbExecute())
            return;

        //新手引导
        UIGuidanceMgr.Instance.OnClickSkillBtn();
        if (!CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.bCarCanOperation)
            return;

        // An id of 0 means the car has no third skill, so the button flutters with code 28.
        if (CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.m_SkillId3 == 0)
        {
            m_UIBattleView.SetFlutter(m_UIBattleView.btnSpecialSkill2, 28);
            return;
        }

        // The config is looked up only once; after that, only the MP cost is checked. A missing
        // config skips the MP check.
        if (_Skill3Config == null)
        {
            int SkillID_3 = CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.m_SkillId3;
            _Skill3Config = SingletonTable<SkillConfigManager>.Instance.GetItem(SkillID_3);
        }
        if (_Skill3Config != null)
        {
            if (CoreGame.Instance.GameLogicInstance.CarOwner.GetCurrMP() < _Skill3Config.costmp)
            {
                m_UIBattleView.SetFlutter(m_UIBattleView.btnSpecialSkill2, 27);
                return;
            }
        }

        CoreGame.Instance.GameLogicInstance.CarOwner.OnReleaseSkill3();
    }

    /// <summary>
    /// Forwarded to the view so it can restore the skill 3 button after the car finishes the cast.
    /// </summary>
    public void OnReleaseSkill3Finish()
    {
        if (m_UIBattleView == null)
        {
            return;
        }

        m_UIBattleView.OnReleaseSkill3Finish();
    }

    /// <summary>
    /// Stores the pickup position only while a view exists; OnPlayEatBoxSkill then uses the last
    /// stored position to animate the icon.
    /// </summary>
    public void SetPlayEatBoxPosition(Vector3 position)
    {
        if (m_UIBattleView == null)
        {
            return;
        }

        boxposition = position;
    }
    /// <summary>
    /// Unknown skill ids are ignored; otherwise the view gets the id, the last box position and the
    /// config's icon and name.
    /// </summary>
    public void OnPlayEatBoxSkill(int skillId)
    {
        if (m_UIBattleView == null)
        {
            return;
        }

        SkillConfig skillconfig = SingletonTable<SkillConfigManager>.Instance.GetItem(skillId);
        if (skillconfig != null)
        {
            m_UIBattleView.OnPlayEatBoxSkill(skillId, boxposition, skillconfig.icon, skillconfig.name);
        }
    }

    /// <summary>
    /// Release phase of skill 2. In order, it checks presence, the cancel flag, the gameplay gate,
    /// operability, MP cost and cooldown; each failed check ends the release, and some also flutter
    /// the button.
    /// </summary>
    void OnPlaySpecialSkill()
    {
        m_UIBattleView.Hide_Skill2_Kuai();
        m_UIBattleView.SetbtnCanelSkill(false);
        m_UIBattleView.DealSkill_2_Btn_effect(false);
        if (CoreGame.Instance.GameLogicInstance == null)
        {
            return;
        }

        if(CoreGame.Instance.GameLogicInstance.CarOwner == null)
        {
            return;
        }
        if (CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr == null)
            return;

        if (CoreGame.Instance.GameLogicInstance.CarOwner != null && CoreGame.Instance.GameLogicInstance.CarOwner._bTouchCancel)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner._bTouchCancel = false;
            return;
        }

        if (!OnbExecute())
            return;

        //新手引导
        UIGuidanceMgr.Instance.OnClickSkillBtn();
        if (!CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.bCarCanOperation)
            return;

        // Prefers the second entry of m_OwnSkills over the manager's m_SkillId2 when the car lists
        // at least two skills.
        if (_SpecialSkillConfig == null)
        {
            int SkillID_2 = CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.m_SkillId2;
            if(m_OwnSkills.Count>1)
            {
                 SkillID_2 = m_OwnSkills[1];
            }
            _SpecialSkillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(SkillID_2);
        }

        if (_SpecialSkillConfig != null)
        {
            //技能值
            if (CoreGame.Instance.GameLogicInstance.CarOwner.GetCurrMP() < _SpecialSkillConfig.costmp)
            {
                m_UIBattleView.SetFlutter(m_UIBattleView.btnSpecialSkill2, 27);
                return;
            }

            // The cooldown length comes from the car data rather than the skill config, and
            // SetSpecialSkillCDTime uses it later.
            _SpecialSkillTime = CoreGame.Instance.GameLogicInstance.CarOwner.CarData.SkillCDTime;
        }
        // MP is checked before cooldown, so a player short on both sees the MP flutter (27) rather
        // than the cooldown flutter (26).
        if (Time.time < _WaitSpecialSkillCDTime)
        {
            m_UIBattleView.SetFlutter(m_UIBattleView.btnSpecialSkill2, 26);
            return;
        }
      
        CoreGame.Instance.GameLogicInstance.CarOwner.OnReleaseSkill();
    }

    //技能2cd时间
    public void SetSpecialSkillCDTime(float specialskillTime)
    {
        if (m_UIBattleView == null)
        {
            return;
        }
        // The deadline uses _SpecialSkillTime, while the view shows the argument. For example, if
        // the car's SkillCDTime is 4 and this runs at Time.time 20, skill 2 stays blocked until
        // 24.
        _WaitSpecialSkillCDTime = Time.time + _SpecialSkillTime;

        m_UIBattleView.SetSpecialSkillCDTime(specialskillTime);
    }

    /// <summary>
    /// Release phase of the moment skill. It also requires bTouchMoment, and it plays the
    /// acceleration sound only after a successful release call.
    /// </summary>
    void OnPlayMomentMove()
    {        
        m_UIBattleView.Hide_Skill1_Kuai();
        m_UIBattleView.DealSkill_1_Btn_effect(false);
        m_UIBattleView.SetbtnCanelSkill(false);

        if (!bTouchMoment)
        {
            return;
        }

        if (!OnbExecute())
            return;

        if (CoreGame.Instance.GameLogicInstance.CarOwner != null && CoreGame.Instance.GameLogicInstance.CarOwner._bTouchCancel)
        {
            CoreGame.Instance.GameLogicInstance.CarOwner._bTouchCancel = false;
            return;
        }

        //新手引导
        UIGuidanceMgr.Instance.OnClickSkillBtn();
        if (!CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.bCarCanOperation)
            return;

        if (CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr == null)
            return;

        // As with skill 2, m_OwnSkills[0] wins over m_SkillId1 when the list is not empty.
        if (_MomentSkillConfig == null)
        {
            int SkillID_1 = CoreGame.Instance.GameLogicInstance.CarOwner.m_CarSkillOperationMgr.m_SkillId1;

            if(m_OwnSkills.Count>0)
            {
                SkillID_1 = m_OwnSkills[0];
            }

            _MomentSkillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(SkillID_1);
        }

        //技能值
        if (_MomentSkillConfig != null)
        {
            if (CoreGame.Instance.GameLogicInstance.CarOwner.GetCurrMP() < _MomentSkillConfig.costmp)
            {
                m_UIBattleView.SetFlutter(m_UIBattleView.btnMomentMove, 27);
                return;
            }

            // The config's cdtime becomes the value that SetMomentCDTime passes to the view.
            _MomentCDTime = _MomentSkillConfig.cdtime;
        }

        // For example, a cooldown of 3 set at Time.time 10 makes taps before 13 flutter with code
        // 26 instead of casting.
        if (Time.time < _WaitMomentCDTime)
        {
            m_UIBattleView.SetFlutter(m_UIBattleView.btnMomentMove, 26);
            return;
        }

        CoreGame.Instance.GameLogicInstance.CarOwner.OnReleaseNormalSkill();
        BattleSoundManager.Play_AddV_Sound();
        
    }

    //技能.cd时间
    public void SetMomentCDTime(float momentCDTime)
    {
        if (m_UIBattleView == null)
        {
            return;
        }

        // The deadline comes from the argument, while the view displays _MomentCDTime, the value
        // taken from the config on the last release.
        _WaitMomentCDTime = Time.time + momentCDTime;

        m_UIBattleView.SetMomentCDTime(_MomentCDTime);
    }

    /// <summary>
    /// These button setters forward straight to the view without a null check, so they must only be
    /// called while the battle window is open.
    /// </summary>
    public void SetBtnSpecialSkill(bool active)
    {
        m_UIBattleView.SetBtnSpecialSkill(active);
    }
    //技能释放中取消功能
    public void SetbtnCanelSkill(bool active)
    {
        m_UIBattleView.SetbtnCanelSkill(active);
    }
    public void SetBtnMomentMove(bool active)
    {
        m_UIBattleView.SetBtnMomentMove(active);
    }

    public void SetBtnSpecialSkill3(bool active)
    {
        m_UIBattleView.SetBtnSpecialSkill3(active);
    }

    public void SetBtnSelfBlastSkill(bool active)
    {
        m_UIBattleView.SetBtnSelfBlastSkill(active);
    }

    public void SetBtnBackOff(bool active)
    {
    }

    public void SetBtnQuitBureau(bool active)
    {
        m_UIBattleView.SetBtnQuitBureau(active);
    }

    public void SetCameraviewbtn(bool active)
    {
        m_UIBattleView.SetCameraviewbtn(active);
    }
    
    /// <summary>
    /// 1 marks self-blast ready and any other value marks it not ready. The glow effect changes
    /// only when the state actually flips, while the cooldown display is set on every call.
    /// </summary>
    public void SetSelfBlastSkill(int zbshow)
    {
        if (m_UIBattleView == null)
        {
            return;
        }

        if (zbshow == 1)
        {
            if (!bSelfBlastSkill)
            {
                m_UIBattleView.SetSelfBlastEffect(true);
            }
            bSelfBlastSkill = true;
            m_UIBattleView.SetBtnSelfBlastCDTime(false);
        }
        else
        {
            if (bSelfBlastSkill)
            {
                m_UIBattleView.SetSelfBlastEffect(false);
            }
            bSelfBlastSkill = false;
            m_UIBattleView.SetBtnSelfBlastCDTime(true);
        }
    }
    /// <summary>
    /// Removes the two dispatcher listeners added in the constructor after the base cleanup.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIBattleView_quitbureaubtn", OnQuitBureau);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIBattleView_cameraviewbtn", OnCameraview);
    }

    /// <summary>
    /// Opens the battle window with GetUIWindowViewBase as its load callback, so most HUD setup
    /// happens in that callback.
    /// </summary>
    public void OpenView(UIASSETS_ID type)
    {
        m_startCD = false;
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    /// <summary>
    /// Shows the local car's level and an experience bar. For example, exp 50 against a level
    /// requirement of 200 gives a fill of 0.25.
    /// </summary>
    public void RefreshLV()
    {
        if(m_UIBattleView == null)
        {
            return;
        }

        CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(CoreGame.Instance.ClientPlayerInstance.playerID);

        if (car == null)
        {
            return;
        }

        m_UIBattleView.Setlb_lv(car.CarData.level.ToString());

        LevelData config = SingletonTable<LevelDataManager>.Instance.GetItem(car.CarData.level);

        // Both integers are converted to text and parsed back as floats, so the division is in
        // floating point instead of integer division.
        float jd = float.Parse(car.CarData.exp.ToString()) / float.Parse(config.exp.ToString());

        m_UIBattleView.Setexp_slider(jd);
    }

    /// <summary>
    /// A null option list or a missing view does nothing. Guide mode shows the upgrade but never
    /// starts the five-second countdown.
    /// </summary>
    public void OpenUpgrade(int grate, int[] intlist)
    {
       if(m_UIBattleView == null || intlist == null)
        {
            return;
        }

        m_UIBattleView.StartOpenUpgrade(grate, intlist);

        if (CoreGame.Instance.GameMode == battletype.BATTLETYPE_GUIDEMODE)
        {
            return;
        }

        bStartGuild = true;
    }

    public void CloseUpgrade()
    {
        if(m_UIBattleView == null)
        {
            return;
        }

        bStartGuild = false;
    }

    /// <summary>
    /// Counts down only while bStartGuild is set. For example, at 60 frames per second the 5
    /// seconds run out after about 300 frames, and then the timer resets to 5 and stops.
    /// </summary>
    public void GuildUpdate()
    {
        if(bStartGuild)
        {
            intervaltimestop -= UnityEngine.Time.deltaTime;

            if (intervaltimestop <= 0f)
            {
                intervaltimestop = 5f;
                bStartGuild = false;
            }
        }
    }
    
    /// <summary>
    /// Draws red and blue kill counts and bar fills from Teampk, and hides the leader effect when
    /// no team data exists.
    /// </summary>
    public void RefreshTeampk()//更新
    {
        if(Teampk == null)
        {
            m_UIBattleView.Team_effect.SetActive(false);
            return;
        }

        syn_teampk kl = Teampk;
        if (kl == null || m_UIBattleView == null)
        {
            return;
        }

        // Entertainment mode reads parameter row 7 and other modes read row 6. The value parsed
        // from that row divides each team's kills; for example, 15 kills with a value of 30 fills
        // the bar to 0.5.
        string value = string.Empty;
        if (_battletype == battletype.BATTLETYPE_ENTERTAINMENT)
        {
            value = SingletonTable<ParamsDataManager>.Instance.GetItem(7).value;
        }
        else
        {
            value = SingletonTable<ParamsDataManager>.Instance.GetItem(6).value;
        }
        float param = float.Parse(value);
        //param的值用策划表里参数，和最终的值相比起来
        m_UIBattleView.SetLb_RedKill(kl.redteam.teamkill.ToString());
        m_UIBattleView.Setslider_red(kl.redteam.teamkill / param);

        m_UIBattleView.SetLb_blueKill(kl.blueteam.teamkill.ToString());
        m_UIBattleView.Setslider_blue(kl.blueteam.teamkill / param);

        // The effect moves to the leading team's bar and is hidden on a tie.
        if (kl.redteam.teamkill == kl.blueteam.teamkill)
        {
            m_UIBattleView.Team_effect.SetActive(false);
        }
        else if (kl.redteam.teamkill < kl.blueteam.teamkill)
        {
            m_UIBattleView.Team_effect.transform.position = m_UIBattleView.GetSlider_blue();
            m_UIBattleView.Team_effect.SetActive(true);
        }
        else if (kl.redteam.teamkill > kl.blueteam.teamkill)
        {
            m_UIBattleView.Team_effect.transform.position = m_UIBattleView.GetSlider_red();
            m_UIBattleView.Team_effect.SetActive(true);
        }
    }

    /// <summary>
    /// Score and kill labels update only after guidance has stopped and only once BattleInfo has
    /// arrived.
    /// </summary>
    public void RefreshScoreAndKilloNum()//更新
    {
        if(m_UIBattleView == null)
        {
            return;
        }

        //新手引导已结束
        if (UIGuidanceMgr.StopGuidance && BattleInfo != null)
        {
            m_UIBattleView.SetLb_CurScoreNum(BattleInfo.score.ToString());
            m_UIBattleView.SetLb_Curkill(BattleInfo.killcount.ToString());
        }
    }

    /// <summary>
    /// Stores the ranking even when no view is open; the refresh then returns early, and
    /// GetUIWindowViewBase redraws it later.
    /// </summary>
    public void Setbattlerankdata(List<battlerankdata> battlerankdataList)
    {
        listi = battlerankdataList;
        RefreshGridItem();
    }

    /// <summary>
    /// Drops the match data between battles, while ResetDataEmpty clears the view-side state.
    /// _skillConfigs is cleared and then set to null.
    /// </summary>
    public void UnloadData()
    {
        listi = null;
        BattleInfo = null;
        Teampk = null;
        if (_skillConfigs != null)
        {
            _skillConfigs.Clear();
            _skillConfigs = null;
        }
        _copylevelInfo = null;
        LevelID = 0;
        _cCpyUsingCar = null;
        _cCpyTask = null;
    }
    //排行榜更新
    public void RefreshGridItem()
    {
        if(m_UIBattleView == null)
        {
            return;
        }

        if (listi == null )
        {
            return;
        }

        // Fills one row per ranking entry. The local player's row gets flag 1 and other rows get
        // 0. Each car's health bar also receives its 1-based rank from GetRank. Entries whose car
        // is unknown only log an error and leave their row active.
        for (int i = 0; i < listi.Count; i++)
        {
            m_UIBattleView.RankinglistPanelItemList[i].gameObject.SetActive(true);
            if (CoreGame.Instance.GameLogicInstance.GetCar(listi[i].userid) != null)
            {
                if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(listi[i].userid))
                {
                    m_UIBattleView.RankinglistPanelItemList[i].GetComponent<RankinglistPanelItem>().Init(CoreGame.Instance.GameLogicInstance.GetCar(listi[i].userid).CarData.username, listi[i].score, 1);
                    if (HaemalStrandManager.Instance().GetHaemalStrand(listi[i].userid) != null)
                        HaemalStrandManager.Instance().GetHaemalStrand(listi[i].userid).SetRank(GetRank(listi[i].userid));
                }
                else
                {
                    m_UIBattleView.RankinglistPanelItemList[i].GetComponent<RankinglistPanelItem>().Init(CoreGame.Instance.GameLogicInstance.GetCar(listi[i].userid).CarData.username, listi[i].score, 0);
                    if (HaemalStrandManager.Instance().GetHaemalStrand(listi[i].userid) != null)
                        HaemalStrandManager.Instance().GetHaemalStrand(listi[i].userid).SetRank(GetRank(listi[i].userid));
                }
            }
            else
            {
                ClientLog.Instance.LogError(string.Format("GlobalDataMgr.Insance.battleinitdataDic  {0}  is null", listi[i].userid));
            }
        }

        // Rows past the end of the ranking are hidden, so a shorter list never shows leftovers
        // from an earlier update.
        for (int j = listi.Count; j < m_UIBattleView.RankinglistPanelItemList.Count; j++)
        {
            m_UIBattleView.RankinglistPanelItemList[j].gameObject.SetActive(false);
        }
    }

    //得到当前分数
    public int GetCurScore()
    {
        // Returns the local player's score from the ranking, or 0 when there is no ranking or the
        // player is not in it.
        if (listi == null)
        {
            return 0;
        }

        for (int i = 0; i < listi.Count; i++)
        {
            if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(listi[i].userid))
            {
                return listi[i].score;
            }
        }
        return 0;
    }

    /// <summary>
    /// Rank is the 1-based position in the ranking. For example, a user at index 2 is rank 3, and 0
    /// means there is no list or the user is not in it.
    /// </summary>
    public int GetRank(int userid)
    {
        if (listi == null)
        {
            return 0;
        }

        int num = 0;
        for (int i = 0; i < listi.Count; i++)
        {
            if (listi[i].userid == userid)
            {
                num = i + 1;
                return num;
            }
        }
        return num;
    }

    /// <summary>
    /// Clears view-side state for the next battle, including the cached configs of skills 1 and 2,
    /// the view reference and the game-over latch, and re-enables the moment and back-off input.
    /// </summary>
    public void ResetDataEmpty()
    {
        RankinglistPanelObjList.Clear();
        _SpecialSkillConfig = null;
        _MomentSkillConfig = null;
        m_UIBattleView = null;
        _gameover = false;
        SetTouchMoment(true);
    }

    public int GameLimit
    {
        get { return _gameLimit; }
        set { _gameLimit = value; }
    }

    /// <summary>
    /// Fixes the end time when the match starts. For example, a GameLimit of 180 sets TargetTime
    /// three minutes after the current local time. It must run before StartLimit, which passes
    /// TargetTime to the view.
    /// </summary>
    public void SetFindshTime()
    {
        TargetTime = System.DateTime.Now.AddSeconds(GameLimit);
    }

    public void StartLimit()
    {
        m_UIBattleView.StartLimit(TargetTime);
    }

    //闪烁且消失
    public void Set_SceneTrap_Meteorite_Visble(bool bShow, float fTime)
    {
        if (null == m_UIBattleView)
            return;

        m_UIBattleView.Set_SceneTrap_Meteorite_Visble(bShow, fTime);
    }

    public void SetKillContent(string content,string content2)
    {
        if (null == m_UIBattleView)
            return;

        m_UIBattleView.SetKillContent(content, content2);
    }

	/// <summary>
	/// Acts only while the game reports being in battle, and then lets the car's operation manager
	/// apply the operating mode.
	/// </summary>
	public void SetOperatingMode()
	{
		if (CoreGame.Instance.InBattle ()) {
			CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOperationMgr.SetOperatingMode ();
		}
	}

    public void SetTouchModeExplain(bool active)
    {
        if (null == m_UIBattleView)
            return;

        m_UIBattleView.SetTouchModeExplain(active);
    }

	/// <summary>
	/// Reapplies the camera angle on the owner car, which OnCameraview relies on after changing it;
	/// it does nothing outside battle.
	/// </summary>
	public void SetCameraAngle()
	{
        if (!CoreGame.Instance.InBattle()) return;

        CoreGame.Instance.GameLogicInstance.CarOwner.m_CarBehaviour.m_CarOwner.SetCameraAngle();
	}

	public void OnSetLeftBackBtn(bool active)
	{
	}

	public void SetPersonal(bool active)
	{
		m_UIBattleView.SetPersonal (active);
	}

    /// <summary>
    /// Appends the tip, and shows it at once only if the queue was empty, so a tip added while
    /// others are pending waits in the list.
    /// </summary>
    public void PlayBattleTips(int param1, int param2, int type)
    {
        BattleTipsData data = new BattleTipsData();
        data.param1 = param1;
        data.param2 = param2;
        data.type = type;
        _battletipsLst.Add(data);
        if (_battletipsLst.Count == 1){
            m_UIBattleView.PlayBattleTipsUI(_battletipsLst[0].param1, _battletipsLst[0].param2, _battletipsLst[0].type);
        }
    }

    /// <summary>
    /// The gamerover flag latches: a call with true applies its visibility and then blocks every
    /// later call until ResetDataEmpty.
    /// </summary>
    public void SetOperationRoot(bool active, bool gamerover = false)
    {
        if (m_UIBattleView == null)
        {
            return;
        }

        if (_gameover)
        {
            return;
        }
        _gameover = gamerover;
        m_UIBattleView.SetOperationRoot(active);
    }
    public void FixGoldModeVaule()
    {
        if (null == m_UIBattleView)
            return;

        m_UIBattleView.Fix_GoldValue();
    }
    #region 更新限时剧情
    /// <summary>
    /// Stores the message before the view check so that a window opened later still shows the
    /// current car state.
    /// </summary>
    public void UpdateUsingCar(s2c_cpy_using_car _cCpy)
    {
        _cCpyUsingCar = _cCpy;
        if (m_UIBattleView == null)
        {
            return;
        }
        m_UIBattleView.UpdateUsingCar(_cCpy);
    }

    /// <summary>
    /// True when no car message has arrived yet, or when any of the three car states is 1 or 2;
    /// false only when none of them is.
    /// </summary>
    public bool BCopyLastCar()
    {
        if (_cCpyUsingCar == null)
            return true;
        if (_cCpyUsingCar.carState1 == 2 || _cCpyUsingCar.carState2 == 2 || _cCpyUsingCar.carState3 == 2 || _cCpyUsingCar.carState1 == 1 || _cCpyUsingCar.carState2 == 1 || _cCpyUsingCar.carState3 == 1)
            return true;

        return false;
    }

    /// <summary>
    /// Stores the task before the view check. It then loads the copy-level info once, provided
    /// LevelID is non-zero, and passes both to the view; if that info is still missing, the view
    /// receives null.
    /// </summary>
    public void UpdateTask(s2c_cpy_task _cCpy)
    {
        _cCpyTask = _cCpy;
        if (m_UIBattleView == null)
        {
            return;
        }
        if (_copylevelInfo == null && LevelID != 0)
        {
            _copylevelInfo = SingletonTable<CopylevelInfoMabager>.Instance.GetItem(LevelID);
        }
        m_UIBattleView.UpdateTask(_cCpy, _copylevelInfo);
    }
    //添加buff改变
    public void AddBuffData(SkillConfig _skillConfig)
    {
    }
    #endregion
}
