/*
 * Opens the refresh window and caches its view in the open callback so that other code can close
 * it. RefreshCloseView does nothing before the window has opened.
 */
using ZalviTix;

public class RefreshCtrl : UISingleton<RefreshCtrl>, ISystemCtrl
{
	public UIRefreshView m_UIRefreshView;

	public RefreshCtrl()
	{

	}

	#region ISystemCtrl implementation

	public void OpenView(UIASSETS_ID type)
	{
		UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
	}

	void GetUIWindowViewBase(UnityEngine.GameObject obj)
	{
		m_UIRefreshView = obj.GetComponent<UIRefreshView>();
	}
	public void RefreshCloseView()
	{
		if(m_UIRefreshView == null)
			return ;

		m_UIRefreshView.CloseSecondLevelUI();
	}
	
	#endregion

}
