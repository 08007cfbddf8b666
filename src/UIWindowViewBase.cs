/*
 * Base class for managed windows. It adds a grade, an asset id, a back button and a history of
 * windows kept in UIViewUtil.linkedWindows. Open closes a previous main or mainpop window when
 * this one is mainpop, and Close records the window in that history before closing it. OnBack,
 * reached from the back button or CloseSecondLevelUI, closes the window and, unless it is tips or
 * secondary, reopens the newest history entry and drops it. Subclasses supply OnOpen and may hook
 * BeforeClose and BeforeOnBack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// UI界面基类
/// </summary>
public abstract class UIWindowViewBase : UIViewBase
{
    public UIViewGrade ViewGrade;
    public GameObject btnBack;//界面关闭按钮，一般是左上角关闭按钮
    [HideInInspector]
    public UIASSETS_ID CurrUIASSETS_ID;//当前UIID
    [HideInInspector]
    private UIWindowViewBase PreUIViewPop;//前一个界面

    protected virtual void BeforeClose() { }
    protected virtual void BeforeOnBack() { }
    protected override void BeforeOnDestroy() { }

    protected override void OnStart()
    {
        if (btnBack != null)
        {
            // Uses = rather than +=, so it replaces the BtnClick handler that UIViewBase.Start
            // attached just before if btnBack has a UIButton. The back button then runs only
            // OnBtnBack.
            UIEventListener.Get(btnBack).onClick = OnBtnBack;
        }
    }

    public void SetPreUIASSETSID(UIWindowViewBase _PreUIViewPop)
    {
        if (_PreUIViewPop != null)
        {
            PreUIViewPop = _PreUIViewPop;
        }
    }

    public void SetUIASSETSID(UIASSETS_ID _CurrUIASSETS_ID)
    {
        CurrUIASSETS_ID = _CurrUIASSETS_ID;
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public void Open()
    {
        OnOpen();

        // Example: main window A is open and mainpop B opens with A as its previous window.
        // A.Close runs, which pushes A onto linkedWindows.
        if (ViewGrade == UIViewGrade.mainpop && PreUIViewPop != null)
        {
            //判断前一个界面是否是中层界面或者主层界面
            if (PreUIViewPop.ViewGrade == UIViewGrade.mainpop || PreUIViewPop.ViewGrade == UIViewGrade.main)
            {
                PreUIViewPop.Close();
            }
        }

        //用于打开和隐藏货币资源UI
        if (CurrUIASSETS_ID == UIASSETS_ID.UIMainMenuView)
        {
            UISingleton<CurrencyResCtrl>.Instance.SetRootLocalPostion(false, false);
        }
        else if (ViewGrade == UIViewGrade.mainpop)
        {
            //当当前界面是中间界面时
            UISingleton<CurrencyResCtrl>.Instance.SetRootLocalPostion(true, false);
        }
    }

    /// <summary>
    /// 当二级菜单关闭时调用
    /// </summary>
    public virtual void CloseSecondLevelUI()
    {
        OnBack();
    }

    /// <summary>
    /// 关闭自身界面
    /// </summary>
    private void OnBtnBack(GameObject go)
    {
        OnBack();
    }

    /// <summary>
    /// 不关闭自身界面直接关闭
    /// </summary>
    public void Close()
    {
        BeforeClose();
        AddLinkedWindows();//先添加到关联List中
        UISingleton<UIViewUtil>.Instance.OnClose(CurrUIASSETS_ID);
    }

    protected virtual void SetOpenNext(bool m_openNext) { }

    /// <summary>
    /// 关闭自身界面并跳转
    /// </summary>
    private void OnBack()
    {
        BeforeOnBack();
        UISingleton<UIViewUtil>.Instance.OnClose(CurrUIASSETS_ID);

        // For tips and secondary windows, the history is left untouched.
        if (ViewGrade != UIViewGrade.tips && ViewGrade != UIViewGrade.secondary)
        {
            UISkip();
        }
    }
    /// <summary>
    /// 关闭所有界面
    /// </summary>
    public void CloseAll()
    {
        UISingleton<UIViewUtil>.Instance.OnCloseAll();
    }

    /// <summary>
    /// A mainpop id is moved to the end instead of being added twice, while a main id is appended
    /// even if it is already present. Other grades are not recorded. LinkedList.Remove drops only
    /// the first matching node.
    /// </summary>
    private void AddLinkedWindows()
    {
        //如果已经包含着前一个界面，应先去除
        if (UISingleton<UIViewUtil>.Instance.linkedWindows.Contains(CurrUIASSETS_ID) && ViewGrade == UIViewGrade.mainpop)
        {
            UISingleton<UIViewUtil>.Instance.linkedWindows.Remove(CurrUIASSETS_ID);
        }

        if (ViewGrade == UIViewGrade.mainpop || ViewGrade == UIViewGrade.main)
        {
            UISingleton<UIViewUtil>.Instance.linkedWindows.AddLast(CurrUIASSETS_ID);
        }
    }

    /// <summary>
    /// 界面跳转
    /// </summary>
    private void UISkip()
    {
        // Reopens the last recorded id through UIViewMgr and removes it. Example: with history [A,
        // B], going back opens B and leaves [A]. With an empty history, nothing opens.
        if (UISingleton<UIViewUtil>.Instance.linkedWindows.Count > 0)
        {
            LinkedListNode<UIASSETS_ID> windows = UISingleton<UIViewUtil>.Instance.linkedWindows.Last;
            if (windows != null)
            {
                UIASSETS_ID currUIViewID = windows.Value;
                UISingleton<UIViewMgr>.Instance.OpenWindow(currUIViewID);
            }
            UISingleton<UIViewUtil>.Instance.linkedWindows.RemoveLast();
        }
    }
    protected abstract void OnOpen();
}
