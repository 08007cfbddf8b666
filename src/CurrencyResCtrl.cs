/*
 * Controls the gold and diamond bar. The constructor registers four button handlers that Dispose
 * removes. The add buttons open the gold shop on page 0 or 1 unless MaterialShopCtrl.bLuck is set,
 * and the tip buttons open tips anchored to their own buttons. OpenView creates the window once
 * and afterwards only shows it, and the open callback stores the view, positions it, shows it and
 * animates the balances. Every public method that uses the view returns early, or returns
 * Vector3.zero, until the window is open.
 */
using UnityEngine;
using DG.Tweening;

public class CurrencyResCtrl : UISingleton<CurrencyResCtrl>,ISystemCtrl
{
    UICurrencyResView m_UICurrencyResView = null;
    int curGold = 0;
    int curDiamond = 0;
    /// <summary>
    /// m_ZeroPosition is the root position when bzero is true; m_DefaultPosition is the one used
    /// otherwise.
    /// </summary>
    Vector3 m_ZeroPosition = new Vector3(0, 10, 0);
    Vector3 m_DefaultPosition = new Vector3(-227.59f, 4, 0);
    
    public CurrencyResCtrl()
    {

        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICurrencyResView_Btn_AddGem", OpenGemView);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICurrencyResView_Btn_AddGold", OpenGoldView);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICurrencyResView_Btn_tipGem", OpenTipGemView);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(
            "UICurrencyResView_Btn_tipGold", OpenTipGoldView);
    }

    void OpenTipGoldView(params object[] p)
    {
        // Tip ids 3001 and 3002 pick the gold and gem tips, each anchored to its own button.
        UISingleton<TipsCtrl>.Instance.OpenTipsView(m_UICurrencyResView.Btn_tipGold,3001);
    }

    void OpenTipGemView(params object[] p)
    {
        UISingleton<TipsCtrl>.Instance.OpenTipsView(m_UICurrencyResView.Btn_tipGem, 3002);
    }

    void OpenGoldView(params object[] p)
    {
        // While MaterialShopCtrl.bLuck is set, the click is only logged and then ignored.
        if (UISingleton<MaterialShopCtrl>.Instance.bLuck)
        {
            ClientLog.Instance.Log("正在抽奖");
            return;
        }
        // If the gold shop window is closed, it is opened on page 0. If it is already open, page 0
        // is set and its data is re-initialised in place.
        if (UISingleton<GoldShopCtrl>.Instance.m_UIGoldShopView == null)
        {
            UISingleton<GoldShopCtrl>.Instance.SetData(0);
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIGoldShopView);
        }
        else
        {
            UISingleton<GoldShopCtrl>.Instance.SetData(0);
            UISingleton<GoldShopCtrl>.Instance.InitData();
        }
    }
    void OpenGemView(params object[] p)
    {
        if (UISingleton<MaterialShopCtrl>.Instance.bLuck)
        {
            ClientLog.Instance.Log("正在抽奖");
            return;
        }
        // Same as OpenGoldView but with page 1.
        if (UISingleton<GoldShopCtrl>.Instance.m_UIGoldShopView == null)
        {
            UISingleton<GoldShopCtrl>.Instance.SetData(1);
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIGoldShopView);
        }
        else
        {
            UISingleton<GoldShopCtrl>.Instance.SetData(1);
            UISingleton<GoldShopCtrl>.Instance.InitData();
        }
    }
    public void OpenView(UIASSETS_ID type)
    {
        // The window is created only on first use; after that the existing view is shown again.
        if (m_UICurrencyResView == null)
        {
            UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
        }
        else
        {
            Show();
        }
    }

    /// <summary>
    /// By default the bar moves to m_DefaultPosition and plays its animation. bSet skips the
    /// animation.
    /// </summary>
    public void SetRootLocalPostion(bool bzero = false, bool bSet = false)
    {
        if(m_UICurrencyResView != null)
        { 
            // The zero position never plays the animation, whatever bSet is.
            if (!bzero)
            {
                m_UICurrencyResView.SetRootLocalPostion(m_DefaultPosition);
                if (!bSet)
                {
                    m_UICurrencyResView._Animation.Play();
                }
           }
            else
            {
                m_UICurrencyResView.SetRootLocalPostion(m_ZeroPosition);
            }
        }
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UICurrencyResView = obj.GetComponent<UICurrencyResView>();
        // Uses the default arguments, so the bar goes to the default position and plays its
        // animation.
        UISingleton<CurrencyResCtrl>.Instance.SetRootLocalPostion();
        Show();
        RefreshNum();
    }
    public void RefreshNum()
    {
        if (m_UICurrencyResView == null)
            return;
        // The balance animations are skipped while bLuck or BattleRewardCtrl.BReward is set, so
        // the shown numbers keep their old values until a later call.
        if (UISingleton<MaterialShopCtrl>.Instance.bLuck)
            return;
        if (UISingleton<BattleRewardCtrl>.Instance.BReward)
            return;
        m_UICurrencyResView.SetGlodAnimation(CoreGame.Instance.ClientPlayerInstance.gold);
        m_UICurrencyResView.SetDiamondAnimation(CoreGame.Instance.ClientPlayerInstance.diamond);
    }
    public void Show()
    {
        if (m_UICurrencyResView == null)
            return;
        m_UICurrencyResView.OnShow();
    }
    public void Hide()
    {
        if (m_UICurrencyResView == null)
            return;
        m_UICurrencyResView.OnHide();
    }

    //统计特效
    public void GetCharge_statistics()
    {
        if (m_UICurrencyResView == null)
            return;
        m_UICurrencyResView.SetEffect_chongzhi(true);
    }

    public override void Dispose()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
            "UICurrencyResView_Btn_AddGem", OpenGemView);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
            "UICurrencyResView_Btn_AddGold", OpenGoldView);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
         "UICurrencyResView_Btn_tipGem", OpenTipGemView);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(
         "UICurrencyResView_Btn_tipGold", OpenTipGoldView);
    }
    public Vector3 getGoldPos()
    {
        // Returns Vector3.zero when the window is not open, so callers cannot tell that apart from
        // a real position at the origin.
        if (m_UICurrencyResView == null)
            return Vector3.zero;
        return m_UICurrencyResView.getGoldPos();
    }

    public Vector3 getDimPos()
    {
        if (m_UICurrencyResView == null)
            return Vector3.zero;
        return m_UICurrencyResView.getDimPos();
    }
}
