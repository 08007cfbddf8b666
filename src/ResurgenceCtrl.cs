/*
 * Runs the revive window that appears when the player dies in battle. OpenResurgence stores the
 * death message. If the view is not loaded yet, it only asks to open the window, and
 * GetUIWindowViewBase then stores the view but keeps it hidden. InitData shows the view and starts
 * a countdown. OnUpdate runs that countdown every frame through UIResurgenceView.OnUpdate. When it
 * ends, or when the revive button is pressed, PlayerResurgence hides the view, shows the battle UI
 * again and sends the revive request.
 */
using UnityEngine;

public class ResurgenceCtrl : UISingleton<ResurgenceCtrl>, ISystemCtrl
{

    public UIResurgenceView m_UIResurgenceView;

    ZalviTix.s2c_player_die cPlayerDie;

    /// <summary>
    /// True while the countdown runs; OnUpdate does nothing while it is false.
    /// </summary>
    private bool bStart = false;
    /// <summary>
    /// Seconds left before the automatic revive; InitData sets it to 3 or 5.
    /// </summary>
    private float intervaltimestop = 5;

    /// <summary>
    /// Button events from UIResurgenceView come through the UI dispatcher by name. Dispose removes
    /// the same two handlers.
    /// </summary>
    public ResurgenceCtrl(): base()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIResurgenceView_Btn_resurgence", Resurgence);//续命
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIResurgenceView_Btn_exit", Exit);
    }

    public override void Dispose()
    {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIResurgenceView_Btn_resurgence", Resurgence);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIResurgenceView_Btn_exit", Exit);
    }

    /// <summary>
    /// Exit doesn't leave the battle here; it opens the exit prompt with code 1.
    /// </summary>
    void Exit(object[] p)
    {
        UISingleton<ExitPromptboxCtrl>.Instance.SetData(1);
        UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIExitPromptboxpanel);
    }

    public void Close()
    {
        if (m_UIResurgenceView == null)
        {
            return;
        }
        m_UIResurgenceView.gameObject.SetActive(false);
        if (UISingleton<BattleCtrl>.Instance.m_UIBattleView != null)
        {
            UISingleton<BattleCtrl>.Instance.m_UIBattleView.SetRoot(true);
        }
    }

    public void RefreshScore()
    {
        if (m_UIResurgenceView == null)
        {
            return;
        }
        m_UIResurgenceView.RefreshScore();
    }
	
	void Resurgence(object[] p)
	{
		PlayerResurgence();
	}
	
    /// <summary>
    /// The battle view's root is shown again here, after InitData hid it. The argument 0 goes
    /// straight into the revive request.
    /// </summary>
    void PlayerResurgence()
    {
        Debug.Log("复活复活复活复活复活复活复活复活复活复活");
        m_UIResurgenceView.gameObject.SetActive(false);
        if (UISingleton<BattleCtrl>.Instance.m_UIBattleView != null)
        {
            UISingleton<BattleCtrl>.Instance.m_UIBattleView.SetRoot(true);
        }

        ZalviTix.NetRequest.Send_Resurrection(0);
    }

    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    /// <summary>
    /// Called when the window has loaded. The view starts hidden, with its revive button off.
    /// </summary>
    void GetUIWindowViewBase(GameObject obj)
    {
        m_UIResurgenceView = obj.GetComponent<UIResurgenceView>();
        m_UIResurgenceView.BResurgence(false);
        m_UIResurgenceView.gameObject.SetActive(false);
    }

    /// <summary>
    /// The message is stored first, because InitData reads its attacker and userid.
    /// </summary>
    public void OpenResurgence(ZalviTix.s2c_player_die _cPlayerDie)
    {
        cPlayerDie = _cPlayerDie;
        if (UISingleton<SetupCtrl>.Instance.m_UISetupView != null)
        {
            UISingleton<SetupCtrl>.Instance.m_UISetupView.CloseSecondLevelUI();
        }

        if (m_UIResurgenceView == null)
        {
            UISingleton<UIViewMgr>.Instance.OpenWindow(UIASSETS_ID.UIResurgenceView);
            return;
        }

        InitData();
    }

    public void InitData()
    {
        if (m_UIResurgenceView == null)
        {
            return;
        }

        m_UIResurgenceView.BResurgence(false);
        m_UIResurgenceView.gameObject.SetActive(true);

        // Career mode counts down 3 seconds; every other mode counts down 5.
        if (CoreGame.Instance.LastGameMode == battletype.BATTLETYPE_CareerMode)
        {
            intervaltimestop = 3;
        }
        else
        {
            intervaltimestop = 5;
        }

        if (UISingleton<BattleCtrl>.Instance.m_UIBattleView != null)
        {
            UISingleton<BattleCtrl>.Instance.m_UIBattleView.SetRoot(false);
        }

        m_UIResurgenceView.init(cPlayerDie.attacker, cPlayerDie.userid);

        bStart = true;
    }

    public void OnUpdate()
    {
        if (bStart)
        {
            intervaltimestop -= Time.deltaTime;
            // The displayed number is the remaining time with its fraction dropped, plus 1: 4.2
            // shows 5 and 0.3 shows 1.
            m_UIResurgenceView.Setlb_resurgence(((int)intervaltimestop + 1).ToString());
            if (intervaltimestop <= 0f)
            {
                if (CoreGame.Instance.LastGameMode == battletype.BATTLETYPE_CareerMode)
                {
                    intervaltimestop = 3;
                }
                else
                {
                    intervaltimestop = 5;
                }
                PlayerResurgence();
                bStart = false;
            }
        }
    }

}
