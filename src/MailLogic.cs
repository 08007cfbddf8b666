/*
 * Keeps the client's mail list in one lazily created shared instance and passes single-mail
 * changes on to the mail UI controller. Lookups by id act on the first match only.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailLogic
{
	private static MailLogic s_Insance = null;
	
	/// <summary>
	/// 获取实例
	/// </summary>
	public static MailLogic Instance
	{
		get
		{
			if (s_Insance == null)
                s_Insance = new MailLogic();
			return s_Insance;
		}
	}
	
	//当前的邮件列表
	private List<maildata> _MailLst;
	public int _CurSelectMailID = 0;
	
	public MailLogic()
	{
		_MailLst = new List<maildata>();
	}
	
	//得到邮件列表
	public List<maildata> GetMailLst()
	{
		// Returns the live list, so changes made by callers affect it directly.
		return _MailLst;
	}
	
	//更新邮件列表
	public void UpdateMailData(maildata[] items)
	{
        // Clearing comes first, so a null or empty array leaves the list empty.
        _MailLst.Clear();
		if (items == null || items.Length == 0)
		{
			return;
		}
		for (int i=0; i<items.Length; ++i)
		{
			_MailLst.Add(items[i]);
		}
	}
	
	//增加新的邮件
	public void AddMailData(maildata item)
	{
        _MailLst.Add(item);
	}
	
	//改变制定邮件
	public void ChangeMailData(int mailID, int state)
	{
		if (_MailLst == null || _MailLst.Count == 0)
			return;
		
		for (int i=0; i<_MailLst.Count; ++i)
		{
			if (_MailLst[i].id == mailID)
			{
				// The state is changed on the stored item itself before the controller is given
				// that item.
				_MailLst[i].state = state;
				UISingleton<MailCtrl>.Instance.UpdateMailDic(mailID, _MailLst[i]);
				return;
			}
		}
	}
	
	//删除指定的邮件
	public void DeleteMailData(int mailID)
	{
        if (_MailLst == null || _MailLst.Count == 0)
            return;
		
		for (int i=0; i<_MailLst.Count; ++i)
		{
			if (_MailLst[i].id == mailID)
			{
				UISingleton<MailCtrl>.Instance.RemoveMailDic(mailID);
				
				//如果有奖励，在删除的时候弹窗提示
				if (_MailLst[i].rewards != null && _MailLst[i].rewards.Length > 0)
				{
					UISingleton<MailPromptboxCtrl>.Instance.SetData(0, _MailLst[i]);
					UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIMailPromptboxView);
				}
				
				// Removal comes last, so the prompt above gets the mail before it leaves the list.
				_MailLst.RemoveAt(i);
				return;
			}
		}
	}
}
