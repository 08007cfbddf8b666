/*
 * On-screen error console. From Start it collects every error and exception message, with its
 * stack trace, into one string that grows until it is cleared. OnGUI draws a toggle button, a
 * scroll view of the collected text and a clear button, and shows none of them when Log is false.
 */
using UnityEngine;

public class ShowLog : MonoBehaviour
{
    private string m_logs;
    private Vector2 m_scroll;

    private bool BLogView = false;
    public bool Log = true;
    void Start()
    {
        Application.logMessageReceived += HandleLog;
    }
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // Warnings, asserts and plain log messages are not collected.
        if (type == LogType.Exception || type == LogType.Error)
        {
            m_logs += logString + "\n";
            m_logs += stackTrace + "\n";
        }
    }

    private string bnuttonName = "打开Log";
    internal void OnGUI()
    {
        if (!Log)   
        {
            return;
        }

        if (BLogView)
        {
            m_scroll = GUILayout.BeginScrollView(m_scroll);
            GUILayout.Label(m_logs);
            GUILayout.EndScrollView();

        }

        // The buttons use fixed pixel rectangles, so their placement does not scale with screen
        // size. Each press swaps the label and the view state.
        if (GUI.Button(new Rect(450, 64, 150, 90), bnuttonName))
        {
            if (BLogView)
            {
                bnuttonName = "打开Log";
                BLogView = false;
            }
            else
            {
                bnuttonName = "关闭Log";
                BLogView = true;
            }
        }

        if (GUI.Button(new Rect(620, 64, 150, 90), "清理log"))
        {
            m_logs = string.Empty;
        }
    }
}
