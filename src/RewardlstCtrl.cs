/*
 * Shows a reward list window. OnShow stores the rewards and target transform and then opens the
 * window, and the open callback fills the cached view from those stored values, so they must be
 * set before the open. Close does nothing until the view exists.
 */
using UnityEngine;

public class RewardlstCtrl : UISingleton<RewardlstCtrl>, ISystemCtrl
{
    /// <summary>
    /// One row of the list: an icon name, a display name and a count.
    /// </summary>
    public struct RewardContent
    {
        public string icon;
        public string name;
        public int num;
        public RewardContent(string _icon, string _name, int _num)
        {
            icon = _icon;
            name = _name;
            num = _num;
        }
    }

    UIRewardlstView m_UIRewardlstView;

    RewardContent[] rewards;
    Transform target;

    public RewardlstCtrl() { }

    public override void Dispose()
    {
        base.Dispose();
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    void GetUIWindowViewBase(GameObject obj)
    {
        m_UIRewardlstView = obj.GetComponent<UIRewardlstView>();
        m_UIRewardlstView.SetUI(rewards, target);
    }

    public void OnShow(RewardContent[] _rewards, Transform _target)
    {
        rewards = _rewards;

        target = _target;

        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIRewardlstView);
    }

    public void Close()
    {
        if (m_UIRewardlstView == null)
            return;

        m_UIRewardlstView.Close();
    }
}
