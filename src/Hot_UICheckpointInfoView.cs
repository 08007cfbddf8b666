/*
 * Shows a checkpoint's details, resolved through static data tables: enemy cars, the player's
 * three lineup cars, three clearance conditions lit from the level's star bits, and the rewards.
 * CheckpointInfoCtrl drives the view through InitStar and InitDataBattleCar, and the two regular
 * buttons are sent back to that controller as dispatcher events. During guidance, the view places
 * a pointer over a guidance button and types a dialog one character at a time from OnUpdate.
 * Finishing the first dialog sets the controller's bStart, so the next InitStar picks the second
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GuidanceBtn
{
    public const string ETCJoystick = "ETCJoystick";
    public const string ConfirmBtn = "ConfirmBtn";
    public const string btnMomentMove = "btnMomentMove";
   
}

public class UICheckpointInfoView : UIWindowViewBase
{
    [SerializeField]
    public GameObject Btn_Changelineup;
    [SerializeField]
    public GameObject Btn_StartCheckpoint;
    [SerializeField]
    UILabel reward_lb;

    /// <summary>
    /// Enemy slots, filled by index. The list needs at least as many entries as the enemies the
    /// level names.
    /// </summary>
    public List<CheckpointInfoDataItem> enemyList = new List<CheckpointInfoDataItem>();

    /// <summary>
    /// Only the first three slots are used, matching car1, car2 and car3.
    /// </summary>
    public List<CheckpointInfoDataItem> mycarList = new List<CheckpointInfoDataItem>();
    /// <summary>
    /// Indexed 0 to 2, one entry per star bit.
    /// </summary>
    public List<ClearanceconditionItem> ClearanceconditionsList = new List<ClearanceconditionItem>();
    /// <summary>
    /// Each entry needs children named itemicon and itemname. The reward string needs at least as
    /// many entries as this list has.
    /// </summary>
    public List<GameObject> rewardList = new List<GameObject>();


    [SerializeField]
    GameObject Btn_Changelineupguid;
    [SerializeField]
    GameObject Btn_StartCheckpointguid;
    [SerializeField]
    GameObject PointTo;
    [SerializeField]
    GameObject GuidanceParent;


    UICpyLevelCtrl.LevelData levelData;

    protected override void OnOpen()
    {
        // Both guidance dialogs are loaded each time the window opens, from message rows 92 and
        // 95.
        dialogs1 = SingletonTable<MessageInfoManager>.Instance.GetItem(92).Message;
        dialogs2 = SingletonTable<MessageInfoManager>.Instance.GetItem(95).Message;
        UIEventListener.Get(Btn_Changelineupguid).onClick = ChangelineupguidClick;
        UIEventListener.Get(Btn_StartCheckpointguid).onClick = StartCheckpointguidClick;
    }

    protected override void OnStart()
    {
        base.OnStart();
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UICheckpointInfoView, this);

        
    }
    /// <summary>
    /// Sends the entry request directly, without the empty-lineup check that
    /// CheckpointInfoCtrl.StartCheckpointClick runs.
    /// </summary>
    void StartCheckpointguidClick(GameObject go)
    {
        if (levelData == null)
        {
            return;
        }

        ZalviTix.NetRequest.Send_Enter_CpyLevel(levelData._levelID); //进入关卡
    }
    void ChangelineupguidClick(GameObject go)
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UILineupAdjustmentView);

        

    }
    //界面点击
    protected override void OnGetBtnClick(GameObject go)
    {
        // Buttons are matched by case-insensitive name. A match only dispatches an event;
        // CheckpointInfoCtrl handles it.
        if (Btn_Changelineup != null && go.name.Equals(Btn_Changelineup.name, StringComparison.OrdinalIgnoreCase))//换阵容
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICheckpointInfoView_Btn_Changelineup");

        }
        if (Btn_StartCheckpoint != null && go.name.Equals(Btn_StartCheckpoint.name, StringComparison.OrdinalIgnoreCase))//开始关卡
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICheckpointInfoView_Btn_StartCheckpoint");

        }
    }

    public void InitDataBattleCar(ZalviTix.s2c_copylevel_cars _cCopylevelCars)
    {
        if (_cCopylevelCars == null)
        {
            return;
        }
        
         // A car id of 0 clears the slot. A non-zero id that is missing from the car table leaves
         // the slot showing what it showed before.
         if (_cCopylevelCars.car1 != 0)
            {
                 BumperCarAttribute _bumperCarAttribute1 = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_cCopylevelCars.car1);
                if (_bumperCarAttribute1 !=null)
                {
                     mycarList[0].Init(_bumperCarAttribute1);
                }
            }
            else
            {
                mycarList[0].Init(null);
            }
            
             if (_cCopylevelCars.car2 != 0)
            {
                 BumperCarAttribute _bumperCarAttribute2 = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_cCopylevelCars.car2);
                if (_bumperCarAttribute2!=null)
                {
                     mycarList[1].Init(_bumperCarAttribute2);
                }
            }
            else
            {
                 mycarList[1].Init(null);
            }
            
             if (_cCopylevelCars.car3 != 0)
            {
                 BumperCarAttribute _bumperCarAttribute3 = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_cCopylevelCars.car3);
                if (_bumperCarAttribute3!=null)
                {
                     mycarList[2].Init(_bumperCarAttribute3);
                }
            }
            else
            {
                 mycarList[2].Init(null);
            }
    }

    public void InitStar(UICpyLevelCtrl.LevelData _levelData)
    {
        if (_levelData==null)
        {
            return;
        }
        
        // Stored before the table lookup, so the guidance start button still has a level even when
        // the level has no info row.
        levelData = _levelData;
        CopylevelInfo _copylevelInfo =SingletonTable<CopylevelInfoMabager>.Instance.GetItem(_levelData._levelID);
        if (_copylevelInfo==null)
        {
            return;
        }

        //敌人信息
        string[] st_enemyinfo =_copylevelInfo.enemyinfo.Split(',');
        // enemyinfo is a comma-separated list of monster ids, and slot i gets the car of monster
        // i. Each id goes through int.Parse, so a non-numeric entry throws. A missing monster or
        // car leaves its slot unchanged.
        for (int i = 0; i < st_enemyinfo.Length; i++)
        {
            MonstersInfo _monstersinfo = SingletonTable<MonstersInfoManager>.Instance.GetItem(int.Parse(st_enemyinfo[i]));
            if (_monstersinfo!=null)
            {
                 BumperCarAttribute _bumperCarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_monstersinfo.carid);
                if (_bumperCarAttribute!=null)
                {
                    enemyList[i].Init(_bumperCarAttribute);
                }
            }
        }

        // Slots past the last listed enemy are cleared. For example, two ids with three slots fill
        // slots 0 and 1 and clear slot 2.
        for (int i = st_enemyinfo.Length; i < enemyList.Count; i++)
        {
            enemyList[i].Init(null);
        }


        // _starstate is a bit mask: bit 1 lights condition 0, bit 2 lights condition 1 and bit 4
        // lights condition 2. For example, 5 (binary 101) lights conditions 0 and 2 and leaves
        // condition 1 unlit.
        bool  a= (_levelData._starstate & 1) == 0 ? false : true;
        bool  b = (_levelData._starstate & 2) == 0 ? false : true;
        bool  c= (_levelData._starstate & 4) == 0 ? false : true;

        if (a)
        {
            ClearanceconditionsList[0].Init(true, _copylevelInfo.dscr1);
        }
        else
        {
            ClearanceconditionsList[0].Init(false, _copylevelInfo.dscr1);
        }

        if (b)
        {
            ClearanceconditionsList[1].Init(true, _copylevelInfo.dscr2);
        }
        else
        {
            ClearanceconditionsList[1].Init(false, _copylevelInfo.dscr2);
        }

        if (c)
        {
            ClearanceconditionsList[2].Init(true, _copylevelInfo.dscr3);
        }
        else
        {
            ClearanceconditionsList[2].Init(false, _copylevelInfo.dscr3);
        }

        // Any earned star selects the regular reward string. A level with no stars shows the
        // first-clear reward string instead.
        if (a||b|| c)
        {
            reward_lb.text = "正常过关奖励";
            Reward(_copylevelInfo.reward);
        }
        else
        {
            reward_lb.text = "首次通关奖励";
            Reward(_copylevelInfo.onceReward);
        }
        if (CommonDefines.bGuidance)
        {
            if (UISingleton<UICpyLevelCtrl>.Instance.bFrist)
            {
                // Before the first dialog has finished, the pointer sits on the change-lineup
                // guidance button and the start button is hidden. After that, the pointer moves to
                // the start button and the change-lineup button is hidden.
                if (!UISingleton<CheckpointInfoCtrl>.Instance.bStart)
                {
                    dialogs = dialogs1;
                    bupdatedialog = true;
                    Btn_StartCheckpointguid.gameObject.SetActive(false);

                    PointTo.transform.position = Btn_Changelineupguid.transform.position;

                    // Clearing the typed text and resetting the index restarts the typing from the
                    // first character of the chosen dialog.
                    updatedialog.Remove(0, updatedialog.Length);
                    index = 0;
                }
                else
                {
                    bupdatedialog = true;
                    dialogs = dialogs2;
                    Btn_StartCheckpointguid.gameObject.SetActive(true);
                    Btn_Changelineupguid.gameObject.SetActive(false);
                    PointTo.transform.position = Btn_StartCheckpointguid.transform.position;
                    updatedialog.Remove(0, updatedialog.Length);
                    index = 0;
                }
               
                GuidanceParent.SetActive(true);
            }
            else if (!UISingleton<UICpyLevelCtrl>.Instance.bLevel1Finish)
            {
                // Off the first-level path but with level 1 unfinished, only the second dialog and
                // the start-button pointer are set up. The start guidance button's active state is
                // left as it was.
                bupdatedialog = true;

                dialogs = dialogs2;
                Btn_Changelineupguid.gameObject.SetActive(false);
                PointTo.transform.position = Btn_StartCheckpointguid.transform.position;

                updatedialog.Remove(0, updatedialog.Length);
                index = 0;
                GuidanceParent.SetActive(true);
            }
        }
    }
    void Reward(string str)
    {
        // The string holds ';'-separated entries of the form type,id,count, and entry i fills
        // reward slot i. Types 1, 2, 7 and 8 use fixed sprites. Types 3 and 4 look up materials, 5
        // fittings and 6 cars by id. Any other type leaves the slot unchanged. For example,
        // "1,0,500" shows the coin sprite and the label 金币x500.
        string[] st_reward = str.Split(';');
        for (int i = 0; i < rewardList.Count; i++)
        {
            string[] st_reward1 = st_reward[i].Split(',');

            // The body reads only fields 0 to 2, so each pass writes the same values. Every
            // recognised entry needs at least three fields.
            for (int j = 0; j < st_reward1.Length; j++)
            {
                if (int.Parse(st_reward1[0]) == 1)//金币
                {
                    rewardList[i].transform.Find("itemicon").GetComponent<UISprite>().spriteName = "5";
                    rewardList[i].transform.Find("itemname").GetComponent<UILabel>().text = "金币x" + st_reward1[2];
                }
                else if (int.Parse(st_reward1[0]) == 2)//钻石
                {
                    rewardList[i].transform.Find("itemicon").GetComponent<UISprite>().spriteName = "4";
                    rewardList[i].transform.Find("itemname").GetComponent<UILabel>().text = "钻石x" + st_reward1[2];
                }
                else if (int.Parse(st_reward1[0]) == 3 || int.Parse(st_reward1[0]) == 4)
                {
                    MaterialData _materialData = SingletonTable<MaterialDataManager>.Instance.GetItem(int.Parse(st_reward1[1]));
                    // A failed table lookup leaves the slot as it was.
                    if (_materialData!=null)
                    {
                        rewardList[i].transform.Find("itemicon").GetComponent<UISprite>().spriteName = _materialData.icon;
                        rewardList[i].transform.Find("itemname").GetComponent<UILabel>().text = _materialData.name + "x" + st_reward1[2];
                    }
                }
                else if (int.Parse(st_reward1[0]) == 5)//配件
                {
                     FittingData _fittingData  = SingletonTable<FittingDataManager>.Instance.GetItem(int.Parse(st_reward1[1]));

                    if (_fittingData != null)
                    {
                        rewardList[i].transform.Find("itemicon").GetComponent<UISprite>().spriteName = _fittingData.icon;
                        rewardList[i].transform.Find("itemname").GetComponent<UILabel>().text =  _fittingData.name + "x" + st_reward1[2];
                    }
                }
                else if (int.Parse(st_reward1[0]) == 6)
                {
                    BumperCarAttribute _bumperCarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(int.Parse(st_reward1[1]));
                    if (_bumperCarAttribute != null)
                    {
                        rewardList[i].transform.Find("itemicon").GetComponent<UISprite>().spriteName = _bumperCarAttribute.icon;
                        rewardList[i].transform.Find("itemname").GetComponent<UILabel>().text = _bumperCarAttribute.name + "x" + st_reward1[2];
                    }
                }
                else if (int.Parse(st_reward1[0]) == 7)
                {
                    rewardList[i].transform.Find("itemicon").GetComponent<UISprite>().spriteName = "8";
                    rewardList[i].transform.Find("itemname").GetComponent<UILabel>().text = "经验x" + st_reward1[2];
                }
                else if (int.Parse(st_reward1[0]) == 8)//徽章
                {
                    rewardList[i].transform.Find("itemicon").GetComponent<UISprite>().spriteName = "6";
                    rewardList[i].transform.Find("itemname").GetComponent<UILabel>().text = "徽章x" + st_reward1[2];
                }
            }
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        UpdateDialog();
    }


    /// <summary>
    /// The part of the dialog typed into the label so far.
    /// </summary>
    StringBuilder updatedialog = new StringBuilder();
    /// <summary>
    /// Full text being typed. InitStar sets it to one of the two guidance dialogs.
    /// </summary>
    string dialogs = string.Empty; 
    private void UpdateDialog()
    {
        // Adds at most one character per frame, then waits 0.02 seconds. A dialog therefore types
        // at up to 50 characters a second, and slower when frames take longer.
        if (bupdatedialog && Time.time > _updatetime)
        {
            // At the end, typing stops and the controller's bStart is set, so a later InitStar
            // shows the second dialog. An empty dialog ends on the first tick.
            if (index >= dialogs.Length)
            {
                bupdatedialog = false;
                if (!UISingleton<CheckpointInfoCtrl>.Instance.bStart)
                {
                    UISingleton<CheckpointInfoCtrl>.Instance.bStart = true;
                }
                return;
            }
            updatedialog.Append(dialogs[index]);
            _dialogs.text = updatedialog.ToString();
            index++;
            _updatetime = Time.time + 0.02f;
        }
    }

    /// <summary>
    /// True while a dialog is still being typed.
    /// </summary>
    bool bupdatedialog = false;
    /// <summary>
    /// Time.time that must pass before the next character is added.
    /// </summary>
    float _updatetime = 0;
    int index = 0;
    //对话
    [SerializeField]
    UILabel _dialogs;

    string dialogs1;
    string dialogs2;
    

}
