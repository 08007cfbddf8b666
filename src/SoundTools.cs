/*
 * Plays short sounds through a pool of eight AudioSources and background music through one
 * AudioSource, each found in the scene by path on first use. A sound request first reuses a pool
 * slot that already holds a loaded clip of the same name. Otherwise the clip is loaded
 * asynchronously through AssetInfoMgr, and PlaySoundCallBack puts it in the slot with the lowest
 * load time, stopping that slot and releasing the asset it held. Music uses a single slot:
 * PlayMusic reuses the clip when the name matches, and PlayMusicCallBack stops and releases the
 * previous track before starting the new one. Sound and music volumes are multiplied by the client
 * player's soundsetup and musicesetup values.
 */
using System;
using UnityEngine;
using DG.Tweening;
/*
/*播放声音类
 */
public class SoundTools
{

    /*
     *播放类型
     */
    public enum ESoundType : int
    {
        SOUNDTYPE_SOUNND,  // 播放音效
        SOUNDTYPE_MUSIC,   // 播放音乐
        SOUNDTYPE_MAX,
    }

    /// <summary>
    /// One pool slot: the name of the clip it holds, when that clip was loaded (which decides
    /// eviction), the clip, its AudioSource and the volume last requested for it.
    /// </summary>
    public class SoundPlayInfo
    {
        public string szName;
        public float fTime;
        public AudioClip SoundObj;
        public AudioSource SoundPlayer;
        public SoundTools.ESoundType eSoundType;
        public float fNormalVolume;

        public SoundPlayInfo(SoundTools.ESoundType eType)
        {
            // Clear leaves eSoundType untouched, so the type is set after it.
            this.Clear();
            eSoundType = eType;
        }

        /*
          *重置
          */
        public void Clear()
        {
            szName = string.Empty;
            // fTime 0 makes a fresh slot the first choice of GetMaxTimeInfo.
            fTime = 0f;
            SoundObj = null;
            SoundPlayer = null;
        }
    }

    /// <summary>
    /// Size of the sound pool: at most this many different clips stay loaded at once, and the scene
    /// must provide SoundPlayer0 to SoundPlayer7 under the SoundPlayer path.
    /// </summary>
    const int MAX_KEEP_SOUND = 8;     //最大数量

    const float SOUNDVOLME = 1.0f;

    /// <summary>
    /// Created lazily by InitPlaySound and null until the first PlaySound, which is why StopSound
    /// and ControlSoundVolume test for null.
    /// </summary>
    static SoundPlayInfo[] m_SoundPlayers; //管理音效切换
    static SoundPlayInfo m_MusicPlayer;  //管理音乐切换

    static bool m_bSoundInited = false;
    static bool m_bMusicInited = false;
    /// <summary>
    /// Name of the most recently loaded music; PlayMusicCallBack reads it to stop and release the
    /// previous track.
    /// </summary>
    static string m_CurPlayMusicName = string.Empty;

    /// <summary>
    /// The flag is set before the lookup, so a missing MusicPlayer object is not searched for
    /// again; the slot then keeps a null AudioSource and music calls play nothing.
    /// </summary>
    static void InitPlayMusic()
    {
        m_bMusicInited = true;
        m_MusicPlayer = new SoundPlayInfo(ESoundType.SOUNDTYPE_MUSIC);

        // GameObject.Find only returns active objects, so the player object must be active when
        // the first music call arrives.
        GameObject kSoundPlayMusicObj = GameObject.Find("CommScript/SoundPlay/MusicPlayer");
        if (null != kSoundPlayMusicObj)
        {
            m_MusicPlayer.SoundPlayer = kSoundPlayMusicObj.GetComponent<AudioSource>();
        }
    }

    static void InitPlaySound()
    {
        m_bSoundInited = true;

        m_SoundPlayers = new SoundPlayInfo[MAX_KEEP_SOUND];
        for (int i = 0; i < MAX_KEEP_SOUND; i++)
        {
            m_SoundPlayers[i] = new SoundPlayInfo(ESoundType.SOUNDTYPE_SOUNND);
            string szText = "CommScript/SoundPlay/SoundPlayer/SoundPlayer";
            // Appending the index gives the names SoundPlayer0 through SoundPlayer7.
            GameObject SoundPlayerObj = GameObject.Find(szText + i);
            if (null != SoundPlayerObj)
            {
                m_SoundPlayers[i].SoundPlayer = SoundPlayerObj.GetComponent<AudioSource>();
            }
        }
    }

    public static void PlaySound(SOUND_ID id, bool bLoop = false, float volume = 1f)
    {
        // Resolves the id's resource name and volume from the sound table, then calls the string
        // overload.
        PlaySound(SingletonTable<SoundDataManager>.Instance.GetItem((int)id).resource, false, SingletonTable<SoundDataManager>.Instance.GetItem((int)id).volume);
    }

    public static void PlaySound(string szName, bool bLoop, float volume)
    {
        if (!m_bSoundInited)
        {
            InitPlaySound();
        }

        // Reuse path: a slot already holding this name with a loaded clip is replayed from the
        // start with the new volume and loop. Its fTime is not refreshed, so a reused clip can
        // still be evicted as the oldest load.
        for (int i = 0; i < m_SoundPlayers.Length; i++)
        {
            if (null != m_SoundPlayers[i] && m_SoundPlayers[i].szName == szName && null != m_SoundPlayers[i].SoundPlayer && null != m_SoundPlayers[i].SoundObj)
            {
                m_SoundPlayers[i].fNormalVolume = volume;
                m_SoundPlayers[i].SoundPlayer.volume = volume * CoreGame.Instance.ClientPlayerInstance.soundsetup;
                m_SoundPlayers[i].SoundPlayer.loop = bLoop;
                m_SoundPlayers[i].SoundPlayer.Play();
                return;
            }
        }

        // Not in the pool: load asynchronously. The callback takes the name, volume and loop from
        // the ParamData's szAssetName, fParam and bParam.
        AssetInfoMgr.Instance.LoadAsset(EAssetType.SOUND, szName, PlaySoundCallBack, new ParamData(szName, bLoop, volume));
    }

    public static void PlaySoundCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (null == asset)
        {
            return;
        }

        AudioClip kSound = asset as AudioClip;
        // The slot chosen here is overwritten, whichever clip it held.
        SoundPlayInfo kSoundInfo = GetMaxTimeInfo();

        if (null != kSound)
        {
            if (null != kSoundInfo.SoundPlayer)
            {
                kSoundInfo.SoundPlayer.Stop();
            }

            if (null != kSoundInfo)
            {
                // Releases the evicted clip's asset bundle by its old name before the slot takes
                // the new clip.
                AssetInfoMgr.Instance.DeleteAssetBundle(kSoundInfo.szName, false);
            }

            kSoundInfo.szName = param.szAssetName;
            // This timestamp decides the eviction order in GetMaxTimeInfo.
            kSoundInfo.fTime = Time.realtimeSinceStartup;
            kSoundInfo.SoundObj = kSound;
            // Without an AudioSource, the slot still records the clip but nothing is heard.
            if (null != kSoundInfo.SoundPlayer)
            {
                kSoundInfo.SoundPlayer.clip = kSound;
                kSoundInfo.SoundPlayer.volume = param.fParam * CoreGame.Instance.ClientPlayerInstance.soundsetup;
                kSoundInfo.SoundPlayer.loop = param.bParam;
                kSoundInfo.SoundPlayer.Play();
            }
        }
    }

    /// <summary>
    /// Returns the slot with the smallest fTime, and on a tie keeps the lowest index. Example:
    /// times 4.2, 0, 3.1, 0 and so on select index 1, so unused slots fill in order.
    /// </summary>
    static SoundPlayInfo GetMaxTimeInfo()
    {
        if (!m_bSoundInited)
        {
            InitPlaySound();
        }

        int iMaxIndex = 0;
        float fCeilTime = m_SoundPlayers[iMaxIndex].fTime;

        for (int i = 0; i < MAX_KEEP_SOUND; i++)
        {
            if (null != m_SoundPlayers[i] && m_SoundPlayers[i].fTime < fCeilTime)
            {
                fCeilTime = m_SoundPlayers[i].fTime;
                iMaxIndex = i;
            }
        }

        return m_SoundPlayers[iMaxIndex];
    }

    /// <summary>
    /// Stops only the first slot with this name and keeps its clip, so a later PlaySound of the
    /// same name restarts it without reloading.
    /// </summary>
    public static void StopSound(string resname)
    {
        if (m_SoundPlayers == null)
        {
            return;
        }
        for (int i = 0; i < m_SoundPlayers.Length; i++)
        {
            if (m_SoundPlayers[i] != null && m_SoundPlayers[i].SoundPlayer != null && m_SoundPlayers[i].szName == resname)
            {
                m_SoundPlayers[i].SoundPlayer.Stop();
                return;
            }
        }
    }

    /// <summary>
    /// Stops every pool slot but keeps their clips loaded for reuse.
    /// </summary>
    public static void StopSound()
    {
        if (m_SoundPlayers == null)
        {
            return;
        }
        for (int i = 0; i < m_SoundPlayers.Length; i++)
        {
            if (m_SoundPlayers[i] != null && m_SoundPlayers[i].SoundPlayer != null)
            {
                m_SoundPlayers[i].SoundPlayer.Stop();
            }
        }
    }

    public static void PlayMusic(string szName, float volume)
    {
        // Music started through the public entry always loops.
        PlayMusic(szName, true, volume);
    }

    static void PlayMusic(string szName, bool bLoop, float volume)
    {
        if (!m_bMusicInited)
        {
            InitPlayMusic();
        }

        // The same track is already loaded: restart it with the new volume instead of loading it
        // again.
        if (szName == m_MusicPlayer.szName && null != m_MusicPlayer.SoundObj && null != m_MusicPlayer.SoundPlayer)
        {
            m_MusicPlayer.SoundPlayer.volume = volume * CoreGame.Instance.ClientPlayerInstance.musicesetup;
            m_MusicPlayer.SoundPlayer.loop = bLoop;
            m_MusicPlayer.SoundPlayer.Play();
            m_CurPlayMusicName = szName;
            return;
        }

        AssetInfoMgr.Instance.LoadAsset(EAssetType.SOUND, szName, PlayMusicCallBack, new ParamData(szName, bLoop, volume));
    }

    static void PlayMusicCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (null == asset)
        {
            return;
        }

        if (null != m_MusicPlayer.SoundPlayer)
        {
            //先把上一个音乐停止播放 并删除缓存
            StopMusic(m_CurPlayMusicName);

            AudioClip kMusic = asset as AudioClip;
            m_MusicPlayer.SoundObj = kMusic;
            m_MusicPlayer.SoundPlayer.clip = kMusic;
            m_MusicPlayer.SoundPlayer.volume = param.fParam * CoreGame.Instance.ClientPlayerInstance.musicesetup;
            m_MusicPlayer.SoundPlayer.loop = param.bParam;
            m_MusicPlayer.szName = param.szAssetName;
            m_MusicPlayer.SoundPlayer.Play();
        }

        // Updated even when there is no AudioSource, so the next callback still passes this name
        // to StopMusic.
        m_CurPlayMusicName = param.szAssetName;
    }

    /// <summary>
    /// Whatever szName is, the single music player is stopped and emptied; szName only chooses the
    /// resource passed to ResourceManager.DeleteResource.
    /// </summary>
    public static void StopMusic(string szName)
    {
        if (!m_bMusicInited)
        {
            return;
        }

        if (!m_bMusicInited || m_MusicPlayer == null || null == m_MusicPlayer.SoundPlayer)
        {
            return;
        }

        m_MusicPlayer.SoundPlayer.Stop();

        ResourceManager.DeleteResource(szName);

        m_MusicPlayer.SoundPlayer.clip = null;
        m_MusicPlayer.SoundObj = null;
        m_MusicPlayer.szName = string.Empty;
    }

    public static void ControlMusicVolume(float volume)
    {
        if (m_MusicPlayer == null || null == m_MusicPlayer.SoundPlayer)
        {
            return;
        }

        // Sets the given value directly, without the musicesetup factor that PlayMusic applies.
        m_MusicPlayer.SoundPlayer.volume = volume;
    }

    public static void ControlSoundVolume(float volume)
    {
        if (m_SoundPlayers == null || m_SoundPlayers.Length <= 0)
        {
            return;
        }

        for (int i = 0; i < m_SoundPlayers.Length; i++)
        {
            if (null != m_SoundPlayers[i].SoundPlayer)
            {
                // Zero mutes every slot. Any other value restores each slot's fNormalVolume, the
                // unscaled volume from its last play, and the argument itself is not applied.
                if (volume == 0)
                {
                    m_SoundPlayers[i].SoundPlayer.volume = volume;
                }
                else
                {
                    m_SoundPlayers[i].SoundPlayer.volume = m_SoundPlayers[i].fNormalVolume;
                }
            }
        }
    }
}
