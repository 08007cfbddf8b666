/*
 * Holds the latest week-card data from the server and links it to the week-card window and the
 * main menu. The constructor subscribes to three UIDispatcher button events, and Dispose removes
 * the same three. SetWeekCardData stores the data, sets the player's weekly-card flag and the menu
 * icon, refills an open view and refreshes the menu red dot. OpenView fills the window through a
 * callback once its object arrives.
 */
using UnityEngine;
using ZalviTix;

public class WeekCardCtrl : UISingleton<WeekCardCtrl>,ISystemCtrl{

    private UIWeekCardView m_UIWeekCardView;
    /// <summary>
    /// Stays null until SetWeekCardData runs, and the gem handler and GetRedRot treat null as
    /// having no card data.
    /// </summary>
    public s2c_week_card m_week_card;
    public WeekCardCtrl() {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIWeekCardView_ReceiveBtn", OnReceiveBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIWeekCardView_AreadyReceiveBtn", OnAreadyReceiveBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIWeekCardView_GemActiviteBtn",OnGemActiviteBtn);
    }

    public void OpenView(UIASSETS_ID type) {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }


    private void GetUIWindowViewBase(GameObject obj) {
        m_UIWeekCardView = obj.GetComponent<UIWeekCardView>();
        OnEnterView();
    }

    /// <summary>
    /// Compares diamonds with needgem. With 50 diamonds and needgem 80 it opens the not-enough-gems
    /// prompt, and with 80 or more it opens the purchase prompt. Both use the same prompt window
    /// with a different type.
    /// </summary>
    void OnGemActiviteBtn(object[] p) {
        if (m_week_card == null) {
            return;
        }
        if (CoreGame.Instance.ClientPlayerInstance.diamond < m_week_card.needgem) {
            UISingleton<PromptboxCtrl>.Instance.SetData((int)PromptboxType.NoGem, 0);
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
            return;
        }
        UISingleton<PromptboxCtrl>.Instance.SetData((int)PromptboxType.WeekCardBuy, 0);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIPromptboxpanel);
    }

    void OnAreadyReceiveBtn(object[] p) {

    }

    /// <summary>
    /// Sends the claim request and closes the window right away, without waiting for a reply.
    /// </summary>
    void OnReceiveBtn(object[] p) {
        NetRequest.Send_reward_weekcard();
        if (m_UIWeekCardView != null) {
            m_UIWeekCardView.Close();
        }
    }

    /// <summary>
    /// m_week_card may still be null here if the window opens before any server data has arrived.
    /// </summary>
    private void OnEnterView() {
        if (m_UIWeekCardView != null) {
            m_UIWeekCardView.SetUI(m_week_card);
        }
    }

    public void SetWeekCardData(s2c_week_card _week_card) {
        m_week_card = _week_card;
        CoreGame.Instance.ClientPlayerInstance.Setbweeklycard(m_week_card.state != 0);
        UISingleton<MainMenuCtrl>.Instance.SetWeekCardIconVisble(m_week_card.state != 0);
        OnEnterView();
        // This runs after the data is stored, so GetRedRot already sees the new state.
        UISingleton<MainMenuCtrl>.Instance.OnRefreshReddot();
    }

    public bool GetRedRot() {
        if (m_week_card == null) {
            return false;
        }

        // A red dot appears only when state is nonzero and gottoday is zero.
        if (m_week_card.state != 0 && m_week_card.gottoday == 0) {
            return true;
        }
        return false;
    }


    public void OnDestroy() {
        
    }

    public override void Dispose() {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIWeekCardView_ReceiveBtn", OnReceiveBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIWeekCardView_AreadyReceiveBtn", OnAreadyReceiveBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIWeekCardView_GemActiviteBtn", OnGemActiviteBtn);
    }
}
