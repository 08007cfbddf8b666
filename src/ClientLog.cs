using UnityEngine;

/// <summary>
/// The game's log: Log prints only when isAllLog is on (ApplicationEntry turns it off), errors
/// always print.
/// </summary>
public class ClientLog
{
    public static bool isAllLog = true;

    private static ClientLog s_Instance;

    public static ClientLog Instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new ClientLog();
            return s_Instance;
        }
    }

    public void Log(string message)
    {
        if (isAllLog)
            Debug.Log(message);
    }

    public void LogError(object message)
    {
        Debug.LogError(message);
    }
}
