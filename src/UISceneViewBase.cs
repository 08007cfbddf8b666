using UnityEngine;

/// <summary>
/// UI root of the current scene: its camera and the container windows are mounted under. Once the
/// scene is up it opens the loading window, whose end calls SceneMgr.LoadUISystemView, opens the step
/// guide's view (UISystemGuidanceMgr, while the guide is unfinished) and raises
/// EEventType_LoadSceneCallBack for SceneMgr.OnLoadSceneCallBack.
/// </summary>
public class UISceneViewBase : UIViewBase
{
    public static UISceneViewBase Insance;

    public Camera uiCamera;

    public Transform Container_Center;

    protected override void OnAwake()
    {
        Insance = this;
        UISingleton<UIViewUtil>.Instance.CurrentUIScene = this;
    }

    protected override void OnStart()
    {
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UILoadingView);
        UISystemGuidanceMgr.Instance.OpenUIGuidanceView(Container_Center);
        EventMgr.Instance.PushEvent(EEventType.EEventType_LoadSceneCallBack);
    }
}
