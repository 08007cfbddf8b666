using System.Collections.Generic;

/// <summary>
/// Keyed event hub: listeners are added per key and each Dispatch calls every listener of that key
/// at once, in the order they were added.
/// </summary>
public class DispatcherBase<TDispatcher, TParam, TKey> where TDispatcher : class, new()
{
    public delegate void OnActionHandler(TParam param);

    private static TDispatcher s_Instance;

    public static TDispatcher Instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new TDispatcher();
            return s_Instance;
        }
    }

    private readonly Dictionary<TKey, OnActionHandler> m_Handlers = new Dictionary<TKey, OnActionHandler>();

    public void AddEventLisntener(TKey key, OnActionHandler handler)
    {
        OnActionHandler old;
        m_Handlers.TryGetValue(key, out old);
        m_Handlers[key] = old + handler;
    }

    public void RemoveEventListener(TKey key, OnActionHandler handler)
    {
        OnActionHandler old;
        if (!m_Handlers.TryGetValue(key, out old))
            return;
        old -= handler;
        if (old == null)
            m_Handlers.Remove(key);
        else
            m_Handlers[key] = old;
    }

    /// <summary>
    /// Nobody sends a payload, so listeners get the default value of TParam.
    /// </summary>
    public void Dispatch(TKey key)
    {
        OnActionHandler handler;
        if (m_Handlers.TryGetValue(key, out handler))
            handler(default(TParam));
    }
}
