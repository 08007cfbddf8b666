using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZalviTix;

/// <summary>
/// UIFlutterCharacterView 字体指导 "准备开始" 控制脚本
/// </summary>
public class FlutterCharacterCtrl : UISingleton<FlutterCharacterCtrl>, ISystemCtrl
{
	UIFlutterCharacterView m_UIFlutterCharacterView;

	public bool bClose;

	/// <summary>
	/// 播放队列 移动战术
	/// </summary>
	Queue<string> messageQueue = new Queue<string>();

	/// <summary>
	/// 构造函数
	/// </summary>
	public FlutterCharacterCtrl()
	{
		
	}

	/// <summary>
	/// 打开界面
	/// </summary>
	public void OpenView(UIASSETS_ID type)
	{
		// The first caption opens the window and plays from its callback; while the window exists
		// each new caption plays right away.
		if (m_UIFlutterCharacterView == null)
		{
			bClose = false;
			UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
		}
		else
		{
			OnDequeue();
		}
	}

	/// <summary>
	/// 界面回调
	/// </summary>
	void GetUIWindowViewBase(GameObject obj)
	{
		m_UIFlutterCharacterView = obj.GetComponent<UIFlutterCharacterView>();

		OnDequeue();
	}

	/// <summary>
	///主动加入一条字体 移动战术
	/// </summary>
	/// <param name="message">内容</param>
	public void Show(string message)
	{
		messageQueue.Enqueue(message);

		//打开界面
		OpenView(UIASSETS_ID.UIFlutterCharacterView);
	}

	/// <summary>
	/// 播放队列中的下一条字体
	/// </summary>
	public void OnDequeue()
	{
		// An empty queue leaves the current caption and the close flag unchanged.
		if (messageQueue.Count == 0)
		{
			return;
		}

		string _message = messageQueue.Dequeue();

		m_UIFlutterCharacterView.OnPlayFlutter(_message);

		// The close flag is set only after the last queued caption starts playing.
		if (messageQueue.Count == 0)
		{
			bClose = true;
		}
	}
}
