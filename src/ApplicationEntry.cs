/*
 * Bootstraps the client once and then drives its per-frame loop. Awake turns off full logging,
 * initialises networking, caps the frame rate and keeps this object across scene loads. Start
 * loads the audio settings and subscribes UpdateLogicRender to the frame event and SceneMgr to
 * scene-load callbacks. Each Update polls both network layers, lets EventMgr process, then pushes
 * the frame event, so CoreGame and AssetInfoMgr update through that handler; LateUpdate goes
 * straight to CoreGame.
 */
using ZalviTix;
using UnityEngine;

public class ApplicationEntry : MonoBehaviour
{
    private bool isPause;
    private bool isFocus;
    private float _lastFrame;
    private float _thisFrame;

    private void Awake()
    {
        ClientLog.isAllLog = false;
        MyNetWork.Init();

        GameObject.DontDestroyOnLoad(this);
        // Caps rendering at 40 frames per second, and with it every poll made from Update.
        Application.targetFrameRate = 40;
        isPause = false;
        isFocus = false;
    }

    // Use this for initialization
    void Start()
    {
        CoreGame.Instance.ClientPlayerInstance.ReadMusicesetup();
        CoreGame.Instance.ClientPlayerInstance.ReadSoundsetup();

        EventMgr.Instance.RegisterEvent(EEventType.EEventType_DealFrame, UpdateLogicRender);
        EventMgr.Instance.RegisterEvent(EEventType.EEventType_LoadSceneCallBack, SceneMgr.Instance.OnLoadSceneCallBack);
        ReYunAnalytics.Game_Init();
    }

    private void CallBack_EquipmentMusic()
    {
        SoundTools.PlayMusic(SingletonTable<SoundDataManager>.Instance.GetItem(900).resource, SingletonTable<SoundDataManager>.Instance.GetItem(900).volume);
    }

    // Update is called once per frame
    void Update()
    {
        MyNetWork.Update();
        ClientNetWork.Instance().Update();
        EventMgr.Instance.Update();
        // Pushed after EventMgr.Update, so the game and asset updates run from the event queue as
        // UpdateLogicRender rather than by a direct call.
        EventMgr.Instance.PushEvent(EEventType.EEventType_DealFrame);

        ShowGroundMsg.Instance.Update();
        UISingleton<ChatCtrl>.Instance.OnUpdate();
    }

    void UpdateLogicRender(object obj)
    {
        CoreGame.Instance.Update();
        AssetInfoMgr.Instance.Update();
    }


    // Update is called once per frame
    void LateUpdate()
    {
        CoreGame.Instance.LateUpdate();
    }

    /// <summary>
    /// Two-flag handshake: a pause sets isPause, a focus event after a pause sets isFocus, and the
    /// next focus event clears both flags and clears the colour buffer to black.
    /// </summary>
    void OnApplicationFocus()
    {
        if (isFocus)
        {
            isPause = false;
            isFocus = false;
            GL.Clear(false, true, Color.black);
        }
        if (isPause)
            isFocus = true;
    }

    void OnApplicationPause()
    {
        if (!isPause)
        {
           
        }
        else
            isFocus = true;
        isPause = true;
    }

    /// <summary>
    /// Unloads the four asset groups and removes exactly the two subscriptions Start made.
    /// </summary>
    private void Destroy()
    {
        AssetInfoMgr.Instance.UnLoadAssetsEquipment(EAssetType.EAssetType_Sound);
        AssetInfoMgr.Instance.UnLoadAssetsEquipment(EAssetType.EAssetType_Car);
        AssetInfoMgr.Instance.UnLoadAssetsEquipment(EAssetType.EAssetType_Role);
        AssetInfoMgr.Instance.UnLoadAssetsEquipment(EAssetType.EAssetType_Effect);

        EventMgr.Instance.UnRegisterEvent(EEventType.EEventType_DealFrame, UpdateLogicRender);
        EventMgr.Instance.UnRegisterEvent(EEventType.EEventType_LoadSceneCallBack, SceneMgr.Instance.OnLoadSceneCallBack);
    }
}
