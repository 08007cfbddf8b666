using UnityEngine;

/// <summary>
/// Player level-up window (UIUserLevelUp, UIUserLevelUpView): the new level and the gold it adds
/// (userlevel table). Opening it clears the level-up flag kept while away from the main menu.
/// </summary>
public class UIUserLevelUpCtrl : UISingleton<UIUserLevelUpCtrl>, ISystemCtrl
{
    private UIUserLevelUpView m_UIUserLevelUpView;

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UIUserLevelUpView = obj.GetComponent<UIUserLevelUpView>();
        GlobalDataMgr.Instance._bUserLevelUp = false;
        int level = CoreGame.Instance.ClientPlayerInstance.level;
        UserLevelData data = SingletonTable<UserLevelConfigManager>.Instance.GetItem(level);
        m_UIUserLevelUpView.SetData(level, data != null ? data.addgold : 0);
    }
}
