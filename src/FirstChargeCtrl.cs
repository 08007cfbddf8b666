/*
 * Controls the first-charge window. OpenView opens it, and the callback stores the view and fills
 * it with every row of the first-charge table, which is loaded once and reused on later opens. The
 * go-now button opens the gold shop and closes this view if one is held.
 */
using UnityEngine;
using ZalviTix;

/// <summary>
/// UIFirstChargeView 控制脚本
/// </summary>
public class FirstChargeCtrl : UISingleton<FirstChargeCtrl>, ISystemCtrl
{
	UIFirstChargeView m_UIFirstChargeView;

	/// <summary>
	/// 首充数据
	/// </summary>
	FirstCharge[] m_FirstCharges;

	/// <summary>
	/// 构造函数
	/// </summary>
	public FirstChargeCtrl()
	{
		//立即前往
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIFirstChargeView_promptlygobtn.ToString(), OnPromptlygo);
		//领取游戏豆
		DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(EEvents.UIFirstChargeView_receiveawardbtn.ToString(), OnReceiveaward);
	}

	/// <summary>
	/// 领取游戏豆
	/// </summary>
	void OnReceiveaward(object[] p)
	{

	}

	/// <summary>
	/// 立即前往
	/// </summary>
	void OnPromptlygo(object[] p)
	{
		//打开充值界面
		UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIGoldShopView);

		// The shop opens even when this view was never loaded.
		if (m_UIFirstChargeView != null)
		{
			m_UIFirstChargeView.Close();
		}
	}

	/// <summary>
	/// 打开界面
	/// </summary>
	public void OpenView(UIASSETS_ID type)
	{
		UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
	}

	/// <summary>
	/// 界面回调
	/// </summary>
	void GetUIWindowViewBase(GameObject obj)
	{
		m_UIFirstChargeView = obj.GetComponent<UIFirstChargeView>();

		OnInit();
	}

	void OnInit()
	{
		if (m_FirstCharges == null)
		{
			m_FirstCharges = SingletonTable<FirstChargeManager>.Instance.GetAllItem();
		}

		// Needs the view assigned by GetUIWindowViewBase, which is the only caller of OnInit.
		m_UIFirstChargeView.OnSetUI(m_FirstCharges);
	}

	public override void Dispose()
	{
		base.Dispose();

		//立即前往
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIFirstChargeView_promptlygobtn.ToString(), OnPromptlygo);
		//领取游戏豆
		DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(EEvents.UIFirstChargeView_receiveawardbtn.ToString(), OnReceiveaward);
	}
}
