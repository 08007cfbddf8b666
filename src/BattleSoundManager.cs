/*
 * Maps fixed sound-table ids and the local player's role voices to game events, so callers play or
 * stop a sound by method name instead of by id. Init fills two static caches once:
 * _battlesoundDatas from sound-table rows 101 to 124, and _roleSoundDatas from the four voice ids
 * of the player's role. Each Play_ or Stop_ sound method looks up its cached entry and hands the
 * resource name, loop flag and volume to SoundTools. When the entry is absent, as before Init or
 * after Destroy, the method returns silently. The music methods skip the caches and read the sound
 * table on every call, and Destroy clears the caches so Init can run again.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleSoundManager
{
    /// <summary>
    /// Guards Init so the caches are filled only once; filling them a second time would make
    /// Dictionary.Add throw ArgumentException on a duplicate key. Destroy resets it.
    /// </summary>
    public static bool _bInit = false;
    /// <summary>
    /// Event-sound cache keyed by the sound-table id itself, so the Play_ methods look up 101, 102
    /// and so on directly.
    /// </summary>
    public static Dictionary<int, BattleSoundData> _battlesoundDatas = new Dictionary<int, BattleSoundData>();
    /// <summary>
    /// One entry per SOUND_ROLE_TYPE; it stays empty when the player's role cannot be resolved.
    /// </summary>
    public static Dictionary<SOUND_ROLE_TYPE, BattleSoundData> _roleSoundDatas = new Dictionary<SOUND_ROLE_TYPE, BattleSoundData>();
    /// <summary>
    /// True from a started turn sound until Stop_Turn_Sound; Play_Turn_Sound checks it so that
    /// repeated calls don't restart the clip.
    /// </summary>
    public static bool _bTurn = false;

    /// <summary>
    /// Copy of the three sound-table fields the play calls need; loop 1 means looping, and any
    /// other value plays once.
    /// </summary>
    public class BattleSoundData
    {
        public string resname;
        public float volume;
        public int loop;
    }

    public static void Init()
    {
        if (_bInit)
        {
            return;
        }

        // Event sounds are filled first, so if InitRoleSound returns early the event sounds still
        // work and only the voices are silent.
        InitBattleSound();
        InitRoleSound();

        _bInit = true;
    }

    public static void InitBattleSound()
    {
        // The upper bound is exclusive, so 24 rows, ids 101 to 124, are cached; each of them needs
        // a row in the sound table because its fields are read with no null check.
        for (int i = 101; i < 125; i++)
        {
            SoundConfigData itemData = SingletonTable<SoundDataManager>.Instance.GetItem(i);
            BattleSoundData data = new BattleSoundData();
            data.resname = itemData.resource;
            data.volume = itemData.volume;
            data.loop = itemData.loop;
            _battlesoundDatas.Add(i,data);
        }
    }

    /// <summary>
    /// Resolves the local player's roleID to a fitting row, then to a role row, then to four voice
    /// ids. If either row is missing it returns early and leaves _roleSoundDatas empty; the
    /// Play_*Role_Sound methods then play nothing.
    /// </summary>
    public static void InitRoleSound()
    {
        FittingData fittingData = SingletonTable<FittingDataManager>.Instance.GetItem(CoreGame.Instance.ClientPlayerInstance.roleID);
        if (null == fittingData) //本地服务器 测试
        {
            return;
        }
        int roleid = fittingData.role;
        RoleConfigData roleData = SingletonTable<RoleConfigDataManager>.Instance.GetItem(roleid);
        if (null == roleData)
        {
            return;
        }

        // voice_1 to voice_4 fill attack, be-attacked, kill and die in that order; each voice row
        // is read without a null check, so each id must exist in the sound table.
        SoundConfigData voice1 = SingletonTable<SoundDataManager>.Instance.GetItem(roleData.voice_1);
        BattleSoundData data1 = new BattleSoundData();
        data1.resname = voice1.resource;
        data1.volume = voice1.volume;
        data1.loop = voice1.loop;
        _roleSoundDatas.Add(SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_ATTACK, data1);

        SoundConfigData voice2 = SingletonTable<SoundDataManager>.Instance.GetItem(roleData.voice_2);
        BattleSoundData data2 = new BattleSoundData();
        data2.resname = voice2.resource;
        data2.volume = voice2.volume;
        data2.loop = voice2.loop;
        _roleSoundDatas.Add(SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_BEATTACK, data2);

        SoundConfigData voice3 = SingletonTable<SoundDataManager>.Instance.GetItem(roleData.voice_3);
        BattleSoundData data3 = new BattleSoundData();
        data3.resname = voice3.resource;
        data3.volume = voice3.volume;
        data3.loop = voice3.loop;
        _roleSoundDatas.Add(SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_KILL, data3);

        SoundConfigData voice4 = SingletonTable<SoundDataManager>.Instance.GetItem(roleData.voice_4);
        BattleSoundData data4 = new BattleSoundData();
        data4.resname = voice4.resource;
        data4.volume = voice4.volume;
        data4.loop = voice4.loop;
        _roleSoundDatas.Add(SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_DIE, data4);
    }

    /// <summary>
    /// Row 101; whether it repeats comes from the table's loop field, and Stop_NormalCar_Sound is
    /// the call that ends it.
    /// </summary>
    public static void Play_NormalCar_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(101))
        {
            return;
        }

        string resname = _battlesoundDatas[101].resname;
        float volume = _battlesoundDatas[101].volume;
        int loop = _battlesoundDatas[101].loop;
        // loop == 1 maps to true; any other number, including 0, plays the clip once.
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }

    public static void Stop_NormalCar_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(101))
        {
            return;
        }

        string resname = _battlesoundDatas[101].resname;
        SoundTools.StopSound(resname);
    }

    public static void Play_AddV_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(102))
        {
            return;
        }

        string resname = _battlesoundDatas[102].resname;
        float volume =  _battlesoundDatas[102].volume;
        int loop = _battlesoundDatas[102].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }

    public static void Stop_AddV_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(102))
        {
            return;
        }

        string resname = _battlesoundDatas[102].resname;
        SoundTools.StopSound(resname);
    }

    public static void Play_Turn_Sound()
    {
        // Already flagged as playing: return without calling PlaySound, so the clip is not cut off
        // and restarted on every call.
        if (_bTurn)
        {
            return;
        }

        if (!_battlesoundDatas.ContainsKey(103))
        {
            return;
        }

        string resname = _battlesoundDatas[103].resname;
        float volume = _battlesoundDatas[103].volume;
        int loop = _battlesoundDatas[103].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
        // Set only after PlaySound was reached; if row 103 is missing, the flag stays false.
        _bTurn = true;
    }

    public static void Stop_Turn_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(103))
        {
            return;
        }

        string resname = _battlesoundDatas[103].resname;
        SoundTools.StopSound(resname);
        // Clearing the flag lets the next Play_Turn_Sound start the clip again.
        _bTurn = false;
    }

    public static void Play_Attack_Level1_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(104))
        {
            return;
        }

        string resname = _battlesoundDatas[104].resname;
        float volume = _battlesoundDatas[104].volume;
        int loop = _battlesoundDatas[104].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }

    /// <summary>
    /// Row 105; starting it also ends the row-102 and row-103 sounds and resets _bTurn through
    /// Stop_Turn_Sound.
    /// </summary>
    public static void Play_Attack_Level2_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(105))
        {
            return;
        }

        string resname = _battlesoundDatas[105].resname;
        float volume = _battlesoundDatas[105].volume;
        int loop = _battlesoundDatas[105].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
        // These stops run only when row 105 exists, because the guard above returns before them
        // otherwise.
        Stop_AddV_Sound();
        Stop_Turn_Sound();
    }

    public static void Stop_Attack_Level2_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(105))
        {
            return;
        }

        string resname = _battlesoundDatas[105].resname;
        SoundTools.StopSound(resname);
        // Ends the same two sounds that Play_Attack_Level2_Sound ends.
        Stop_AddV_Sound();
        Stop_Turn_Sound();
    }
    //显示道具的时候 撞击
    public static void Play_CollisionItem_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(106))
        {
            return;
        }

        string resname = _battlesoundDatas[106].resname;
        float volume = _battlesoundDatas[106].volume;
        int loop = _battlesoundDatas[106].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }
    //静止后 棋子爆炸
    public static void Play_Die_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(107))
        {
            return;
        }

        string resname = _battlesoundDatas[107].resname;
        float volume = _battlesoundDatas[107].volume;
        int loop = _battlesoundDatas[107].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }

    public static void Play_Drowning_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(108))
        {
            return;
        }

        string resname = _battlesoundDatas[108].resname;
        float volume = _battlesoundDatas[108].volume;
        int loop = _battlesoundDatas[108].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }

    public static void Play_ResultWin_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(109))
        {
            return;
        }

        string resname = _battlesoundDatas[109].resname;
        float volume = _battlesoundDatas[109].volume;
        int loop = _battlesoundDatas[109].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }

    public static void Play_ResultLose_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(110))
        {
            return;
        }

        string resname = _battlesoundDatas[110].resname;
        float volume = _battlesoundDatas[110].volume;
        int loop = _battlesoundDatas[110].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }

    //产生buff
    public static void Play_CreateBuff_Sound()
    {
        if (!_battlesoundDatas.ContainsKey(111))
        {
            return;
        }

        string resname = _battlesoundDatas[111].resname;
        float volume = _battlesoundDatas[111].volume;
        int loop = _battlesoundDatas[111].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }

    // 播放主场景背景音乐
    public static void Play_MainScene_Music()
    {
        // Row 900 is read straight from the sound table on each call rather than from the cache,
        // so this does not depend on Init.
        string resname = SingletonTable<SoundDataManager>.Instance.GetItem(900).resource;
        float volume = SingletonTable<SoundDataManager>.Instance.GetItem(900).volume;
        SoundTools.PlayMusic(resname, volume);
    }

    public static void Stop_Main_Music()
    {
        // Resolves the same row-900 name so that StopMusic releases the resource Play_Music
        // loaded.
        string resname = SingletonTable<SoundDataManager>.Instance.GetItem(900).resource;
        SoundTools.StopMusic(resname);
    }

    //根据关卡ID播放背景音乐
    public static void Play_Battle_Music()
    {
        // The music id comes from the level table entry for CoreGame.Instance.MapID; when there is
        // no level row, no music starts and the method returns quietly.
        LeveldistrictinfoData leveldata = SingletonTable<LeveldistrictinfoDataManager>.Instance.GetItem(CoreGame.Instance.MapID);
        if (null == leveldata)
        {
            return;
        }
        int backmusicid = leveldata.soundid;
        
        // The sound row for soundid is read without a null check, so every level's soundid must
        // exist in the sound table.
        string resname = SingletonTable<SoundDataManager>.Instance.GetItem(backmusicid).resource;
        float volume = SingletonTable<SoundDataManager>.Instance.GetItem(backmusicid).volume;
        SoundTools.PlayMusic(resname, volume);
    }

    public static void Stop_Battle_Music()
    {
        // The name is recomputed from the current MapID; StopMusic stops the single music player
        // whatever name it gets, and the name only selects which resource is released.
        LeveldistrictinfoData leveldata =  SingletonTable<LeveldistrictinfoDataManager>.Instance.GetItem(CoreGame.Instance.MapID);
        if (null == leveldata)
        {
            return;
        }
        int backmusicid = leveldata.soundid;

        string resname = SingletonTable<SoundDataManager>.Instance.GetItem(backmusicid).resource;
        SoundTools.StopMusic(resname);
    }

    //攻击台词
    public static void Play_AttackRole_Sound(int userid)
    {
        // Returns unless ClientPlayerInstance.bSelfPlayer(userid) holds, so voice lines play only
        // for that check's positive case.
        if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(userid))
        {
            return;
        }
        if (!_roleSoundDatas.ContainsKey(SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_ATTACK))
        {
            return;
        }
        string resname = _roleSoundDatas[SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_ATTACK].resname;
        float volume = _roleSoundDatas[SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_ATTACK].volume;
        int loop = _roleSoundDatas[SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_ATTACK].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }

    //被攻击台词
    public static void Play_BeAttackRole_Sound(int userid)
    {
        if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(userid))
        {
            return;
        }
        if (!_roleSoundDatas.ContainsKey(SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_BEATTACK))
        {
            return;
        }
        string resname = _roleSoundDatas[SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_BEATTACK].resname;
        float volume = _roleSoundDatas[SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_BEATTACK].volume;
        int loop = _roleSoundDatas[SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_BEATTACK].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }

    //击杀台词
    public static void Play_KillRole_Sound()
    {
        // Unlike the other role voices, this one takes no userid and makes no bSelfPlayer check.
        if (!_roleSoundDatas.ContainsKey(SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_KILL))
        {
            return;
        }

        string resname = _roleSoundDatas[SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_KILL].resname;
        float volume = _roleSoundDatas[SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_KILL].volume;
        int loop = _roleSoundDatas[SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_KILL].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }

    //死亡台词
    public static void Play_DieRole_Sound(int userid)
    {
        if (!CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(userid))
        {
            return;
        }
        if (!_roleSoundDatas.ContainsKey(SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_DIE))
        {
            return;
        }
        string resname = _roleSoundDatas[SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_DIE].resname;
        float volume = _roleSoundDatas[SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_DIE].volume;
        int loop = _roleSoundDatas[SOUND_ROLE_TYPE.SOUND_ROLE_TYPE_DIE].loop;
        SoundTools.PlaySound(resname, loop == 1 ? true : false, volume);
    }

    /// <summary>
    /// Returns the class to its pre-Init state; the dictionaries are cleared and reused, not
    /// replaced.
    /// </summary>
    public static void Destroy()
    {
        _bInit = false;

        // This must run before the caches are cleared, because Stop_NormalCar_Sound needs the
        // row-101 entry to find the resource name.
        Stop_NormalCar_Sound();

        if (null != _battlesoundDatas)
        {
            _battlesoundDatas.Clear();
        }

        if (null != _roleSoundDatas)
        {
            _roleSoundDatas.Clear();
        }
    }

}
