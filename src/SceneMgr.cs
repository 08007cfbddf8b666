/*
 * Central switch for scene changes: each LoadTo method records the target scene type, the
 * completion callback and optional parameter data, tells the loading UI whether a real progress
 * load is wanted, switches the UI state, then loads the scene by name through SceneManager. A
 * request for the scene type already current returns at once. After a load, LoadUISystemView opens
 * the window that fits the current scene type, and OnLoadSceneCallBack hands the stored ParamData
 * to the stored callback. The instance registers itself in Awake, so Instance is null until the
 * component has woken.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
//为了彻底解决跨域清理的Bug,所有场景切换必须经过该类来加载

public class SceneMgr : MonoBehaviour
{
    static SceneMgr insatance;

    public delegate void SceneFinishCallBack(ParamData _paramData);
    /// <summary>
    /// Kept from the latest load request and invoked by OnLoadSceneCallBack; each LoadTo call
    /// replaces it, with null when no callback is given.
    /// </summary>
    SceneFinishCallBack callBack;
    /// <summary>
    /// Only the guidance and battle loads set this; other loads leave the last value in place.
    /// </summary>
    ParamData paramData;
    AsyncOperation acOp;
    public static SceneMgr Instance
    {
        get
        {
            return insatance;
        }
    }

    void Awake()
    {
        insatance = this;
    }

    /// <summary>
    /// Set before the load starts, not when it ends, so it names the scene being loaded; it starts
    /// as SceneType's default value.
    /// </summary>
    public SceneType CurrentSceneType { get; private set; }

    /// <summary>
    /// 指引战斗场景
    /// </summary>
    public void LoadToGuidanceScene(int mapId, SceneFinishCallBack _callBack = null, ParamData _paramData = null)
    {
        // Guidance shares the BattleScene type with regular battles, so either request is refused
        // while the other is current.
        if (CurrentSceneType == SceneType.BattleScene) return;
        callBack = _callBack;
        paramData = _paramData;
        UISingleton<LoadingCtrl>.Instance.SetbRealLoad(false);
        // The map id picks a district row whose ResourceName is the scene to load.
        LeveldistrictinfoData _leveldistrictAttribute = SingletonTable<LeveldistrictinfoDataManager>.Instance.GetItem(mapId);
        UISingleton<UIViewUtil>.Instance.SwitchScene();
        CurrentSceneType = SceneType.BattleScene;
        StartLoading(_leveldistrictAttribute.ResourceName, _paramData);
        BattleSoundManager.Play_Battle_Music();
    }

    /// <summary>
    /// 进入空场景
    /// </summary>
    public void LoadToEmptyScene(SceneFinishCallBack _callBack = null)
    {
        if (CurrentSceneType == SceneType.EmptyScene) return;
        callBack = _callBack;
        UISingleton<LoadingCtrl>.Instance.SetbRealLoad(false);
        UISingleton<UIViewUtil>.Instance.SwitchScene();
        CurrentSceneType = SceneType.EmptyScene;
        StartLoading("EmptyScene", null);
        BattleSoundManager.Play_Battle_Music();
    }

    /// <summary>
    /// 进入登录场景
    /// </summary>
    public void LoadToLoginScene(SceneFinishCallBack _callBack = null)
    {
        if (CurrentSceneType == SceneType.LoginScene) return;

        // Clears only the colour buffer, to black, before the switch.
        GL.Clear(false, true, Color.black);
        callBack = _callBack;
        UISingleton<LoadingCtrl>.Instance.SetbRealLoad(false); //此界面不做真正的加载界面要求
        UISingleton<UIViewUtil>.Instance.SwitchScene();
        CurrentSceneType = SceneType.LoginScene;
        StartLoading("loginScene", null);
        // Login music comes from sound table row 900, read twice for its resource and its volume.
        SoundTools.PlayMusic(SingletonTable<SoundDataManager>.Instance.GetItem(900).resource, SingletonTable<SoundDataManager>.Instance.GetItem(900).volume);
    }

    /// <summary>
    /// 进入选择角色场景
    /// </summary>
    public void LoadToSelectRoleScene(SceneFinishCallBack _callBack = null)
    {
        if (CurrentSceneType == SceneType.SelectRoleScene) return;
        GL.Clear(false, true, Color.black);
        callBack = _callBack;
        UISingleton<LoadingCtrl>.Instance.SetbRealLoad(false); //此界面不做真正的加载界面要求
        UISingleton<UIViewUtil>.Instance.SwitchScene();
        CurrentSceneType = SceneType.SelectRoleScene;
        StartLoading("selectRoleCarScene", null);
        GL.Clear(false, true, Color.black);
    }

    /// <summary>
    /// 进入主场景
    /// </summary>
    public void LoadToMainScene(SceneFinishCallBack _callBack = null)
    {
        if (CurrentSceneType == SceneType.MainScene)
        {
            ClientLog.Instance.LogError("CurrentSceneType == SceneType.BattleScene");
            return;
        }

        GL.Clear(false, true, Color.black);
        callBack = _callBack;
        UISingleton<LoadingCtrl>.Instance.SetbRealLoad(false);
        CurrentSceneType = SceneType.MainScene;
        UISingleton<UIViewUtil>.Instance.SwitchScene();
        StartLoading("mainScene", null);
        BattleSoundManager.Play_MainScene_Music();
    }

    /// <summary>
    /// 进入战斗场景
    /// </summary>
    public void LoadToBattleScene(SceneFinishCallBack _callBack = null, ParamData _paramData = null)
    {
        if (CurrentSceneType == SceneType.BattleScene)
            return;

        GL.Clear(false, true, Color.black);
        callBack = _callBack;
        paramData = _paramData;
        // Only the battle load asks the loading screen for a real progress load; the others pass
        // false.
        UISingleton<LoadingCtrl>.Instance.SetbRealLoad(true);
        // Unlike the guidance load, the map comes from CoreGame's current MapID rather than a
        // parameter.
        LeveldistrictinfoData _leveldistrictAttribute = SingletonTable<LeveldistrictinfoDataManager>.Instance.GetItem(CoreGame.Instance.MapID);
        UISingleton<UIViewUtil>.Instance.SwitchScene();
        CurrentSceneType = SceneType.BattleScene;
        BattleSoundManager.Play_Battle_Music();
        StartLoading(_leveldistrictAttribute.ResourceName,_paramData);
    }

    private void StartLoading(string str, ParamData _paramData = null)
    {
        // Loads by name, replacing the open scenes; the ParamData argument is not used here and
        // reaches the callback through the field instead.
        UnityEngine.SceneManagement.SceneManager.LoadScene(str);
    }

    /// <summary>
    /// 加载UI系统View窗口
    /// </summary>
    public void LoadUISystemView()
    {
        // EmptyScene has no case, so entering it opens no window.
        switch (CurrentSceneType)
        {
            case SceneType.LoginScene:
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UILoginUI);
                break;
            case SceneType.MainScene:
                // Returning from career mode: the main menu is queued once in linkedWindows
                // instead of opened, the current chapter's info is requested, and the mode is
                // reset so the next main-scene entry opens the menu directly.
                if (CoreGame.Instance.LastGameMode == battletype.BATTLETYPE_CareerMode)
                {
                    if (!UISingleton<UIViewUtil>.Instance.linkedWindows.Contains(UIASSETS_ID.UIMainMenuView))
                    {
                        UISingleton<UIViewUtil>.Instance.linkedWindows.AddLast(UIASSETS_ID.UIMainMenuView);
                    }
                    ZalviTix.NetRequest.Send_ChapterInfo(UISingleton<UICpyLevelCtrl>.Instance._CurSelectChapterID);
                    CoreGame.Instance.LastGameMode = battletype.NONE;
                    return;
                }
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIMainMenuView);
                break;
            case SceneType.BattleScene:
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIBattlepanel);
                break;
            case SceneType.SelectRoleScene:
                UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIRoleCarSelectView);
                break;
        }
    }

    /// <summary>
    /// The argument is not used; the callback receives the ParamData stored by the last guidance or
    /// battle load.
    /// </summary>
    public void OnLoadSceneCallBack(object obj)
    {
        if (callBack != null)
        {
            callBack(paramData);
        }
    }
}
