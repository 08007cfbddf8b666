/// <summary>
/// Events of EventMgr.
/// </summary>
public enum EEventType
{
    EEventType_DealFrame,
    EEventType_LoadSceneCallBack,
}
