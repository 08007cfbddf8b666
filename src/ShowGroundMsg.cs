using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The announcements the server broadcasts, shown one after another on the main menu's banner,
/// each for ShowTime seconds; the banner hides when none is left.
/// </summary>
public class ShowGroundMsg
{
    private static ShowGroundMsg s_Instance;

    public static ShowGroundMsg Instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new ShowGroundMsg();
            return s_Instance;
        }
    }

    private const float ShowTime = 5f;

    private readonly Queue<string> m_Msgs = new Queue<string>();
    private float m_EndTime;
    private bool m_bShowing;

    public void AddMsg(string info, int type)
    {
        m_Msgs.Enqueue(info);
    }

    public void Update()
    {
        if (m_bShowing && Time.realtimeSinceStartup < m_EndTime)
            return;
        if (m_Msgs.Count == 0)
        {
            if (m_bShowing)
                UISingleton<MainMenuCtrl>.Instance.HideShowMsgObj();
            m_bShowing = false;
            return;
        }
        UISingleton<MainMenuCtrl>.Instance.ShowGroundMsg(m_Msgs.Dequeue());
        m_EndTime = Time.realtimeSinceStartup + ShowTime;
        m_bShowing = true;
    }
}
