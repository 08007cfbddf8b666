/*
 * Provides the central singleton that owns the single ClientPlayer and, while a match runs, one
 * GameLogic built for the current battle mode. Callers set GameMode first; EnterBattle then builds
 * the matching logic, and Update and LateUpdate forward each frame to it. ExitBattle,
 * OnDisconnection and ExitGuideToEmptyScene drop that logic and reset the mode to NONE. InBattle
 * reports only whether a GameLogic currently exists. EnterGame routes a login to the guide, role
 * selection or the main scene, based on the player's new-account flag.
 */
using System;
using ZalviTix;
using UnityEngine;

public class CoreGame
{
    /// <summary>
    /// Created once when the type is initialised, and handed out by Instance.
    /// </summary>
    private static readonly CoreGame s_Insance = new CoreGame();        // 核心的唯一实例
    private battletype _gameMode = battletype.NONE;                 // 当前游戏模式
    private battletype _lastgameMode = battletype.NONE;             // 上一次游戏模式
    private ushort _roomID;                     // 当前房间号
    private int _mapID;
    public bool _bSpecialExit = false;  //是否特殊情况退出
    public bool _bFirstLogin = false;   //第一次登录 用来界面开启判断
    public bool _bFinishGuid = false;  // 是否是引导中完成退出
    public bool _bBattleFinish = false; // 是否是战斗结束退出（主要处理UI界面，防止和主场景界面冲突）
    public bool _bLoadBattleSceneFinish = false;  //是否加载完游戏场景
    private GameLogic _gameLogic;  // 主要游戏逻辑类
    private ClientPlayer _player;  // 玩家类
    private bool _bDealSpecialExit = false;
    /// <summary>
    /// Starts true and is cleared after the first login report, so SetLoginBuryingPoint reports
    /// only once per process.
    /// </summary>
    private bool bLoginInfo = true;    // 登录信息是否还未上报

    public CoreGame()      // 构造
    {
        _player = new ClientPlayer();       // 创建玩家对象
        _gameLogic = null;
    }
    public static CoreGame Instance
    {
        get { return s_Insance; }
    }

    /// <summary>
    /// Clears any previous logic first. A mode without a case, such as NONE, leaves _gameLogic
    /// null, so InBattle returns false and Update does nothing.
    /// </summary>
    public void CreateGameModeFactory(battletype mode)     // 创建游戏模式工厂
    {
        _gameLogic = null;
        switch (mode)
        {
            case battletype.BATTLETYPE_LIMIT:           // 排位赛模式工厂
                _gameLogic = new GameoLogicLimitMode(_player);
                break;
            case battletype.BATTLETYPE_TEAM:            // 组队模式工厂
                _gameLogic = new GameoLogicTeamMode(_player);
                break;
            case battletype.BATTLETYPE_ENTERTAINMENT:   // 娱乐模式工厂
                _gameLogic = new GameLogicRecreationMode(_player);
                break;
            case battletype.BATTLETYPE_GUIDEMODE:       // 新手引导模式工厂
                _gameLogic = new GameLogicGuideMode(_player);
                break;
            case battletype.BATTLETYPE_CareerMode:       // 挑战模式工厂
                _gameLogic = new GameLogicCareerMode(_player);
                break;
            case battletype.BATTLETYPE_GOLDMODE:       // 金币模式工厂
                _gameLogic = new GameoLogicGoldMode(_player);
                break;
            default:
                break;
        }
    }

    // 游戏当前帧的Update
    public void Update()
    {
        if (_gameLogic == null)
        {
            return;
        }
        _gameLogic.Tick();
    }

    // 游戏当前帧的LateUpdate
    public void LateUpdate()
    {
        if (_gameLogic == null)
        {
            return;
        }
        _gameLogic.LateUpdate();
    }

    public bool InBattle()
    {
        if (_gameLogic == null)
        {
            return false;
        }

        return true;
    }

    public battletype curMode()
    {
        return _gameMode;
    }

    // 进入大厅
    public void EnterGame()
    {
        if (_player.bFirst)     // 是新账号
        {
            if (CommonDefines.bGuidance)
            {
                // 需要新手引导,进入新手引导场景
                UIGuidanceMgr.Instance.OnEnterGuide();
            }
            else
            {
                UIGuidanceMgr.StopGuidance = true;
                SceneMgr.Instance.LoadToSelectRoleScene();
            }
        }
        else            // 是老账号
        {
            // 进入大厅
            SceneMgr.Instance.LoadToMainScene();
        }
    }

    // 进入战斗
    public void EnterBattle()
    {
        // 根据游戏模式创建工厂
        CreateGameModeFactory(_gameMode);

        // 设置帧率
        GlobalFunc.SetFram(40);
    }

    // 退出战斗
    public void ExitBattle(int playerid)
    {
        // Ignores ids other than this player's. Otherwise it ends the game through EndGame before
        // dropping the logic.
        if (_player.bSelfPlayer(playerid))
        {
            _gameLogic.EndGame();
            _gameLogic = null;
            _gameMode = battletype.NONE;
            ClientLog.Instance.LogError("ExitBattleExitBattleExitBattleExitBattle");
        }
    }

    // 退出引导战斗
    public void ExitGuideToEmptyScene()
    {
        // Drops the logic without calling EndGame, unlike ExitBattle.
        UIGuidanceMgr.Instance.ResetData();
        SceneMgr.Instance.LoadToEmptyScene();
        _gameLogic = null;
        _gameMode = battletype.NONE;
    }

    // 断线
    public void OnDisconnection(int playerid)
    {
        // Disconnection releases the logic through OnReleaseAll instead of EndGame, then clears it
        // in the same way as ExitBattle.
        if (_player.bSelfPlayer(playerid))
        {
            _gameLogic.OnReleaseAll();
            _gameLogic = null;
            _gameMode = battletype.NONE;
            ClientLog.Instance.LogError("OnDisconnectionOnDisconnectionOnDisconnectionOnDisconnection");
        }
    }

    public UInt16 RoomID
    {
        get { return _roomID; }
        set { _roomID = value; }
    }

    //  地图 ID (每隔一月换地图 1、2、3、4……)
    public int MapID
    {
        get { return _mapID; }
        set { _mapID = value; }
    }

    public battletype GameMode
    {
        get { return _gameMode; }
        set { _gameMode = value; }
    }

    public battletype LastGameMode
    {
        get { return _lastgameMode; }
        set { _lastgameMode = value; }
    }

    public GameLogic GameLogicInstance
    {
        get { return _gameLogic; }
    }

    public ClientPlayer ClientPlayerInstance
    {
        get { return _player; }
    }

    /// <summary>
    /// 异常情况退出
    /// </summary>
    /// <param name="obj"></param>
    public void SpecialExit(System.Object obj)
    {
        // Runs only when _bSpecialExit has been raised elsewhere. The flag is cleared first, so
        // repeated calls do nothing until it is set again.
        if (!_bSpecialExit)
        {
            return;
        }

        _bSpecialExit = false;

        // 关闭匹配界面
        if (UISingleton<MatchingCtrl>.Instance.m_UIMatchingView != null)
        {
            UISingleton<MatchingCtrl>.Instance.m_UIMatchingView.CloseSecondLevelUI();
        }

        // 退出战斗
        if (InBattle())
        {
            Instance.ExitBattle(_player.playerID);
        }
    }

    /// <summary>
    /// 寻路(目前单摇杆高视角模式只有寻路)
    /// </summary>
    /// <returns></returns>
    public bool OnJoystickCamerahigh()
    {
        // True only for the Joystick operation type combined with the high camera angle; the angle
        // comes from gCameraAngle, so a saved preference wins.
        if (ClientPlayerInstance.gOperationType == OperationType.Joystick && ClientPlayerInstance.gCameraAngle == CameraAngle.high)
        {
            return true;
        }
        return false;
    }

    // 登录数据上报（只上报一次）
    public void SetLoginBuryingPoint(ZalviTix.s2c_showplayerinfo msg)
    {
        if (bLoginInfo)
        {
            ReYunGame.Gender gender = ReYunGame.Gender.reyun_m;
            // A sex of 0 maps to female, and any other value keeps the male default.
            if (msg.sex == 0)
            {
                gender = ReYunGame.Gender.reyun_f;
            }
            SDKCallbakcManamger.instance.submitRoleData(submitRoleDataType.enter);
            ReYunAnalytics.Game_Login(CommonDefines._Account, gender, "20", CommonDefines._loginIp, msg.level, msg.playerName);
            bLoginInfo = false;
        }
    }

    public bool bCareermode()
    {
        return curMode() == battletype.BATTLETYPE_CareerMode;
    }

}
