using UnityEngine;
using ZalviTix;

/// <summary>
/// Task progress tip (UITaskTipView): each task update the server pushes (10101) is shown with
/// its name (task table) and its count against the target.
/// </summary>
public class TaskTipCtrl : UISingleton<TaskTipCtrl>, ISystemCtrl
{
    private UITaskTipView m_UITaskTipView;

    private s2c_achievementdata m_Task;

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UITaskTipView = obj.GetComponent<UITaskTipView>();
        Show();
    }

    public void update_task(s2c_update_task msg)
    {
        if (msg == null || msg.task == null)
        {
            return;
        }
        m_Task = msg.task;
        if (m_UITaskTipView == null)
        {
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UITaskTipView);
        }
        else
        {
            Show();
        }
    }

    /// <summary>
    /// The task's finish field is comma-separated; its second value is the target count.
    /// </summary>
    private void Show()
    {
        if (m_Task == null)
        {
            return;
        }
        TaskData data = SingletonTable<TaskDataManager>.Instance.GetItem(m_Task.id);
        if (data == null)
        {
            return;
        }
        string[] finish = data.finish.Split(',');
        int target = finish.Length > 1 ? int.Parse(finish[1]) : 0;
        int count = target > 0 && m_Task.count > target ? target : m_Task.count;
        m_UITaskTipView.SetData(data.name, count + "/" + target);
    }
}
