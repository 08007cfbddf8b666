using UnityEngine;
using ZalviTix;

/// <summary>
/// Match choice ("timed mode" button, UISelectMatchView): a personal ranked match
/// (c2s_enterbattle LIMIT; 10026 → 10012 follow) or a team room (c2s_createroom 0; 10034 opens
/// the room window).
/// </summary>
public class SelectMatchCtrl : UISingleton<SelectMatchCtrl>, ISystemCtrl
{
    private UISelectMatchView m_UISelectMatchView;

    /// <summary>
    /// The season-reward grade the server sent (gradeReward at login, 10086 later).
    /// </summary>
    public int grade;

    public SelectMatchCtrl()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISelectMatchView_Btn_personal", OnPersonal);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UISelectMatchView_Btn_team", OnTeam);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UISelectMatchView = obj.GetComponent<UISelectMatchView>();
    }

    public void InitData(int _grade)
    {
        grade = _grade;
    }

    private void OnPersonal(object[] p)
    {
        m_UISelectMatchView.CloseSecondLevelUI();
        CoreGame.Instance.GameMode = battletype.BATTLETYPE_LIMIT;
        NetRequest.Send_EnterBattle_Msg((byte)battletype.BATTLETYPE_LIMIT);
    }

    /// <summary>
    /// Room mode 0 is a matching room (SynCallBack.callback_syn_roominfo).
    /// </summary>
    private void OnTeam(object[] p)
    {
        m_UISelectMatchView.CloseSecondLevelUI();
        NetRequest.Send_CreateRoom(0);
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISelectMatchView_Btn_personal", OnPersonal);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UISelectMatchView_Btn_team", OnTeam);
        base.Dispose();
    }
}
