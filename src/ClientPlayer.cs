/*
 * Holds the local player's client-side state: account identity, profile, currencies, season
 * statistics, bag contents and play preferences. Values are pushed in through Set methods and read
 * back through matching properties. Bag data lives in three dictionaries that are either rebuilt
 * from an array or patched one entry at a time. Audio, vibration and camera preferences sit in a
 * nested PlayerSettings object, which the Read methods fill from PlayerPrefs. The stored player
 * and user ids back the checks that decide whether an incoming id refers to this player.
 */
using System.Collections.Generic;
using ZalviTix;
using UnityEngine;
// 玩家数据类

public class ClientPlayer
{
    /// <summary>
    /// Set only through SetFirst, which turns an int flag into a bool; EnterGame in CoreGame reads
    /// it to choose between the new-account and existing-account paths.
    /// </summary>
    private bool _bFirst = false;        // 是否是新账号
    private bool _bLogin = false;        // 是否已经登录游戏
    private bool _bNetworkPing = false;

    private int _sex = 0;
    private int _sessionKey = 0;               // 游戏平台用户凭证
    private int _playerID = 0;                 // 玩家ID
    private int _userID = 0;                   // 用户ID(账号类型关联的ID)   1:10001
    private int _regtime = 0;
    private string _uID = null;                    // 账号id  1:10001

    private int _exp = 0;                      // 经验值
    private int _level = 0;                    // 等级
    private string _name = null;                   // 名字
    private int _headID = 0;                   // 头像
    private int _roleID = 0;               // good角色ID
    private int _carID = 0;               // 车辆ID
    private int _gold = 0;                     // 游戏币
    private int _diamond = 0;                  // 钻石
    private int _badge = 0;                  // 圆角义章

    private int _guide = 0;                 // 新手引导

    /// <summary>
    /// The three bag dictionaries are created in the constructor and are never reassigned, so they
    /// are never null. Materials and fittings are keyed by their id field; cars are keyed by carid.
    /// </summary>
    private Dictionary<int, stMaterial> _materials; // 背包中材料
    private Dictionary<int, stMyFitting> _fittings; // 背包中配件
    private Dictionary<int, stMyCar> _cars;        // 背包中车

    /// <summary>
    /// Holds whatever reference SetcCopylevelCars was given, and is null until that call.
    /// </summary>
    private ZalviTix.s2c_copylevel_cars cCopylevelCars = null;

    // 重要回合数据
    private int _thisSeasonDuan = 101;       // 本赛季段位
    private int _thisSeasonScore = 0;          // 本赛季积分
    private int _allPlayNum = 0;               // 比赛总次数
    private int _allKillNum = 0;               // 击杀总次数
    private int _maxKillNum = 0;               // 单场最大击杀人数
    private int _firstNum = 0;                 // 第一名次数
    private int _lastSeasonScore = 0;          // 上赛季最终积分
    private int _maxSeasonScore = 0;           // 历史最高分数

    private PlayerSettings _playerSettings;                  // 玩家设置

    /// <summary>
    /// Re-applies the field defaults, creates empty bag dictionaries and creates a fresh
    /// PlayerSettings. The volume values in that PlayerSettings stay 0 until the Read methods run.
    /// </summary>
    public ClientPlayer()
    {
        _playerSettings = new PlayerSettings();

        // 玩家数据
        _playerID = _userID = _exp = _level = _headID = _roleID = _carID = _gold = _diamond = 0;    // 玩家数据清空
        _name = string.Empty;
        _materials = new Dictionary<int, stMaterial>();
        _fittings = new Dictionary<int, stMyFitting>();
        _cars = new Dictionary<int, stMyCar>();

        // 玩家重要回合数据
        cCopylevelCars = null;

        _thisSeasonDuan = 101;
        _thisSeasonScore = 0;
        _allPlayNum = 0;
        _allKillNum = 0;
        _maxKillNum = 0;
        _firstNum = 0;
        _lastSeasonScore = 0;
        _maxSeasonScore = 0;

        _bLogin = false;
        _bNetworkPing = false;
        _sex = 0;
        _bFistPerson = false;
        _GoldModeCount = 0;
    }




    // 是否是第一人称
    private bool _bFistPerson = false;
    public bool bFistPerson
    {
        get { return _bFistPerson; }
    }
    public void SetbFistPerson(bool value)
    {
        _bFistPerson = value;
    }



    public int Sex
    {
        get { return _sex; }
    }
    public void SetSex(int Value)
    {
        _sex = Value;
    }

    public void SetSessionKey(int value)
    {
        _sessionKey = value;
    }
    public int SessionKey
    {
        get { return _sessionKey; }
    }

    public void SetPlayerID(int value)
    {
        _playerID = value;
    }
    public int playerID
    {
        get { return _playerID; }
    }

    public void SetUserID(int value)
    {
        _userID = value;
    }
    public int userID
    {
        get { return _userID; }
    }

    public void SetUID(string value)
    {
        _uID = value;
    }
    public string UID
    {
        get { return _uID; }
    }

    public void Set_regtime(int value)
    {
        _regtime = value;
    }
    public int regtime
    {
        get { return _regtime; }
    }

    public void SetExp(int value)
    {
        _exp = value;
    }
    public int exp
    {
        get { return _exp; }
    }

    public void SetLevel(int value)
    {
        _level = value;
    }
    public int level
    {
        get { return _level; }
    }

    public void SetName(string value)
    {
        _name = value;
    }
    public string name
    {
        get { return _name; }
    }

    public void SetHeadID(int value)
    {
        _headID = value;
    }
    public int headid
    {
        get { return _headID; }
    }

    public void SetRoleID(int value)
    {
        _roleID = value;
    }
    public int roleID
    {
        get { return _roleID; }
    }

    public void SetCarID(int value)
    {
        _carID = value;
    }
    public int carID
    {
        get { return _carID; }
    }

    public void SetGold(int value)
    {
        _gold = value;
    }
    public int gold
    {
        get { return _gold; }
    }

    public void SetDiamond(int value)
    {
        _diamond = value;
    }
    public int diamond
    {
        get { return _diamond; }
    }

    public void SetBadge(int value)
    {
        _badge = value;
    }

    public int badge
    {
        get { return _badge; }
    }

    public void SetGuide(int value)
    {
        // Keeps only the thousands part of the value by integer division. For example, 3005 stores
        // 3 and 999 stores 0.
        _guide = value / 1000;
    }
    public int guidestep
    {
        get { return _guide; }
    }

    /// <summary>
    /// A null or empty array returns early and leaves the existing entries untouched. Any other
    /// array clears the dictionary and rebuilds it from scratch.
    /// </summary>
    public void SetMaterials(stMaterial[] mats)
    {
        if (mats == null || mats.Length == 0)
        {
            return;
        }

        _materials.Clear();
        for (int i = 0; i < mats.Length; ++i)
        {
            // Dictionary.Add throws ArgumentException if two array entries share the same id,
            // which leaves the dictionary partly filled.
            _materials.Add(mats[i].id, mats[i]);
        }
    }
    /// <summary>
    /// Only replaces an entry whose id is already present; a material with an unknown id is ignored
    /// rather than added.
    /// </summary>
    public void SetMaterial(stMaterial mat)
    {
        if (_materials.ContainsKey(mat.id))
        {
            _materials[mat.id] = mat;
        }
    }
    /// <summary>
    /// Returns the stored num for a known id and 0 for an unknown one, so callers cannot tell a
    /// missing material from one with a count of zero.
    /// </summary>
    public int GetSingleMaterialCount(int id)
    {
        if (_materials.ContainsKey(id))
        {
            return _materials[id].num;
        }

        return 0;
    }
    /// <summary>
    /// Returns the live dictionary rather than a copy, so any change a caller makes alters this
    /// player's state.
    /// </summary>
    public Dictionary<int, stMaterial> GetAllMaterials()
    {
        return _materials;
    }

    /// <summary>
    /// Follows the same rules as SetMaterials: null or empty input leaves the current fittings in
    /// place, and a duplicate id makes Add throw.
    /// </summary>
    public void SetFittings(stMyFitting[] fittings)
    {
        if (fittings == null || fittings.Length == 0)
        {
            return;
        }

        _fittings.Clear();
        for (int i = 0; i < fittings.Length; ++i)
        {
            _fittings.Add(fittings[i].id, fittings[i]);
        }
    }
    /// <summary>
    /// Updates only fittings that are already present; unknown ids are dropped.
    /// </summary>
    public void SetFitting(stMyFitting fitting)
    {
        if (_fittings.ContainsKey(fitting.id))
        {
            _fittings[fitting.id] = fitting;
        }
    }
    /// <summary>
    /// Returns null when the id is not present, so callers must check the result before using it.
    /// </summary>
    public stMyFitting GetSingleFitting(int id)
    {
        if (_fittings.ContainsKey(id))
        {
            return _fittings[id];
        }

        return null;
    }
    public Dictionary<int, stMyFitting> GetAllFittings()
    {
        return _fittings;
    }

    public void SetcCopylevelCars(ZalviTix.s2c_copylevel_cars _cCopylevelCars)
    {
        cCopylevelCars = _cCopylevelCars;
    }

    public ZalviTix.s2c_copylevel_cars GetcCopylevelCars()
    {
        return cCopylevelCars;
    }

    /// <summary>
    /// Keyed by carid rather than id. Null or empty input keeps the old cars, and a duplicate carid
    /// makes Add throw.
    /// </summary>
    public void SetCars(stMyCar[] cars)
    {
        if (cars == null || cars.Length == 0)
        {
            return;
        }

        _cars.Clear();
        for (int i = 0; i < cars.Length; ++i)
        {
            _cars.Add(cars[i].carid, cars[i]);
        }
    }
    /// <summary>
    /// Replaces an existing car only; a carid that is not already present is ignored.
    /// </summary>
    public void SetCar(stMyCar car)
    {
        if (_cars.ContainsKey(car.carid))
        {
            _cars[car.carid] = car;
        }
    }
    public stMyCar GetSingleCar(int id)
    {
        if (_cars.ContainsKey(id))
        {
            return _cars[id];
        }

        return null;
    }
    public Dictionary<int, stMyCar> GetAllCars()
    {
        return _cars;
    }

    // 玩家判断
    public bool bSelfPlayer(int playerID)   // 是否是自己
    {
        if (_playerID == playerID)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Ignores this instance's fields and compares ownerid against the player held by the CoreGame
    /// singleton. A zero ai value always yields false.
    /// </summary>
    public bool bOneselfAI(int ai, int ownerid)
    {
        if ((0 != ai) && (ownerid == CoreGame.Instance.ClientPlayerInstance.playerID))
        {
            return true;
        }

        return false;
    }

    public bool bUser(int userID)     // 是否是YY用户
    {
        if (_userID == userID)
        {
            return true;
        }

        return false;
    }




    #region 背景音乐
    // 玩家游戏设置、游戏偏好 0.0～1.0
    public float musicesetup
    {
        get { return _playerSettings._musicesetup; }
    }
    /// <summary>
    /// Loads the saved music value from PlayerPrefs, or uses 1 when no key exists. Until this runs,
    /// the value is the PlayerSettings default of 0.
    /// </summary>
    public void ReadMusicesetup()
    {
        if (PlayerPrefs.HasKey("Prefs_musicesetup"))
        {
            _playerSettings._musicesetup = PlayerPrefs.GetFloat("Prefs_musicesetup");
        }
        else
        {
            _playerSettings._musicesetup = 1;
        }
    }
    public float soundsetup
    {
        get { return _playerSettings._soundsetup; }
    }
    /// <summary>
    /// Follows the same pattern for sound: the saved float if the key exists, otherwise 1.
    /// </summary>
    public void ReadSoundsetup()
    {
        if (PlayerPrefs.HasKey("Prefs_soundsetup"))
        {
            _playerSettings._soundsetup = PlayerPrefs.GetFloat("Prefs_soundsetup");
        }
        else
        {
            _playerSettings._soundsetup = 1;
        }
    }

    private int _curlevelID = 0;
    public void SetCurLevelID(int value)
    {
        _curlevelID = value;
    }

    private int _changenamecount = 0;
    public void SetChangenamecount(int value)
    {
        _changenamecount = value;
    }
    #endregion
    #region  震动
    public float shocksetup
    {
        get { return _playerSettings._shocksetup; }
    }
    /// <summary>
    /// Follows the same pattern for vibration. The PlayerSettings constructor never assigns
    /// _shocksetup, so it stays at the float default of 0 until this runs.
    /// </summary>
    public void ReadShocksetup()
    {
        if (PlayerPrefs.HasKey("Prefs_shocksetup"))
        {
            _playerSettings._shocksetup = PlayerPrefs.GetFloat("Prefs_shocksetup");
        }
        else
        {
            _playerSettings._shocksetup = 1;
        }

    }
    #endregion

    public void SetthisSeasonDuan(int value)
    {
        _thisSeasonDuan = value;
    }
    public int thisSeasonDuan
    {
        get { return _thisSeasonDuan; }
    }

    public void SetthisSeasonScore(int value)
    {
        _thisSeasonScore = value;
    }
    public int thisSeasonScore
    {
        get { return _thisSeasonScore; }
    }
    public void SetAllPlayNum(int value)
    {
        _allPlayNum = value;
    }
    public void SetOperationType(OperationType value)
    {
        _playerSettings._OperationType = value;
    }
    public OperationType gOperationType
    {
        get { return _playerSettings._OperationType; }
    }

    /// <summary>
    /// Changes only the in-memory setting. The gCameraAngle getter prefers a saved PlayerPrefs
    /// value whenever one exists, so this value is returned only when no such value is stored.
    /// </summary>
    public void SetCameraAngel(CameraAngle value)
    {
        _playerSettings._CameraAngle = value;
    }
    //此处主要用来进入游戏视野的初始值
    public CameraAngle gCameraAngle
    {
        get
        {
            // A saved 0 maps to low and a saved 1 maps to high. Any other saved number, or no key
            // at all, falls through to the in-memory setting, which defaults to high.
            if (PlayerPrefs.HasKey("Prefs_CameraAngle"))
            {
                int _angle = PlayerPrefs.GetInt("Prefs_CameraAngle");
                if (_angle == 0)
                {
                    return CameraAngle.low;
                }
                else if (_angle == 1)
                {
                    return CameraAngle.high;
                }
            }

            return _playerSettings._CameraAngle;
        }
    }

    public void SetCarRotateRate(float value)
    {
        _playerSettings._carRotateRate = value;
    }
    public float CarRotateRate
    {
        get { return _playerSettings._carRotateRate; }
    }

    /// <summary>
    /// Exposes the live settings object, so changes a caller makes to its fields go straight into
    /// this player's settings.
    /// </summary>
    public PlayerSettings gPlayerSettings
    {
        get { return _playerSettings; }
    }
    public int allPlayNum
    {
        get { return _allPlayNum; }
    }

    public void SetAllKillNum(int value)
    {
        _allKillNum = value;
    }
    public int allKillNum
    {
        get { return _allKillNum; }
    }

    public void SetMaxKillNum(int value)
    {
        _maxKillNum = value;
    }
    public int maxKillNum
    {
        get { return _maxKillNum; }
    }

    public void SetFirstNum(int value)
    {
        _firstNum = value;
    }
    public int firstNum
    {
        get { return _firstNum; }
    }

    public void SetLastSeasonScore(int value)
    {
        _lastSeasonScore = value;
    }
    public int lastSeasonScore
    {
        get { return _lastSeasonScore; }
    }

    public void SetMaxSeasonScore(int value)
    {
        _maxSeasonScore = value;
    }
    public int maxSeasonScore
    {
        get { return _maxSeasonScore; }
    }

    public void SetbLogin(bool value)
    {
        _bLogin = value;
    }
    public bool bLogin
    {
        get { return _bLogin; }
    }

    public void SetbNetworkPing(bool value)
    {
        _bNetworkPing = value;
    }
    public bool bNetworkPing
    {
        get { return _bNetworkPing; }
    }

    private long timetick = 0;
    public void Settimetick(long _timetick)
    {
        timetick = _timetick;
    }
    public long btimetick
    {
        get { return timetick; }
    }
    /// <summary>
    /// Zero clears the new-account flag, and any other value sets it; for example, both 1 and -1
    /// give true.
    /// </summary>
    public void SetFirst(int bNew)
    {
        if (bNew == 0)
        {
            _bFirst = false;
        }
        else
        {
            _bFirst = true;
        }
    }

    public bool bFirst
    {
        get { return _bFirst; }
    }

    /// <summary>
    /// Holds preferences in plain public fields. The constructor defaults are Joystick operation,
    /// the high camera angle, and a rotate rate, music and sound of 0.
    /// </summary>
    public class PlayerSettings
    {
        public OperationType _OperationType;  // 操作类型
        public CameraAngle _CameraAngle;  // 相机角度
        public float _carRotateRate;      // 小车灵敏度

        public float _musicesetup;
        public float _soundsetup;
        public float _shocksetup;

        public PlayerSettings()
        {
            _OperationType = OperationType.Joystick;
            _CameraAngle = CameraAngle.high;
            _carRotateRate = 0;
            _musicesetup = 0;
            _soundsetup = 0;
        }
    }




    public int curlevelID
    {
        get { return _curlevelID; }
    }

    public int changenamecount
    {
        get { return _changenamecount; }
    }

    private bool _bweeklycard = false;

    public bool bweeklycard
    {
        get { return _bweeklycard; }
    }

    public void Setbweeklycard(bool value)
    {
        _bweeklycard = value;
    }

    private bool _bCpyChapterIdGuide = false;
    public bool bCpyChapterIdGuide
    {
        get { return _bCpyChapterIdGuide; }
    }
    public void SetbCpyChapterIdGuide(bool value)
    {
        _bCpyChapterIdGuide = value;
    }

    private int _GoldModeCount = 0;
    public int GoldModeCount
    {
        get { return _GoldModeCount; }
    }
    public void SetGoldModeCount(int value)
    {
        _GoldModeCount = value;
    }
}
