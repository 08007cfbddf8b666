using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game events: a pushed event is queued and delivered to its listeners on the next Update, a timed
/// callback once its delay in seconds has passed. ApplicationEntry calls Update once a frame, then
/// pushes EEventType_DealFrame for the next one.
/// </summary>
public class EventMgr
{
    public delegate void EventCallBack(object obj);

    private class TimeEvent
    {
        public EventCallBack CallBack;
        public object Param;
        public float Time;
    }

    private static EventMgr s_Instance;

    public static EventMgr Instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new EventMgr();
            return s_Instance;
        }
    }

    private readonly Dictionary<EEventType, EventCallBack> m_Listeners = new Dictionary<EEventType, EventCallBack>();
    private readonly List<EEventType> m_Events = new List<EEventType>();
    private readonly List<TimeEvent> m_TimeEvents = new List<TimeEvent>();

    public void RegisterEvent(EEventType type, EventCallBack callBack)
    {
        EventCallBack old;
        m_Listeners.TryGetValue(type, out old);
        m_Listeners[type] = old + callBack;
    }

    public void UnRegisterEvent(EEventType type, EventCallBack callBack)
    {
        EventCallBack old;
        if (m_Listeners.TryGetValue(type, out old))
            m_Listeners[type] = old - callBack;
    }

    public void PushEvent(EEventType type)
    {
        m_Events.Add(type);
    }

    public void PushTimeEvent(EventCallBack callBack, object param, float delay)
    {
        m_TimeEvents.Add(new TimeEvent { CallBack = callBack, Param = param, Time = UnityEngine.Time.time + delay });
    }

    public void Update()
    {
        // Events pushed while these run wait for the next Update.
        EEventType[] events = m_Events.ToArray();
        m_Events.Clear();
        for (int i = 0; i < events.Length; i++)
        {
            EventCallBack callBack;
            if (m_Listeners.TryGetValue(events[i], out callBack) && callBack != null)
                callBack(null);
        }

        for (int i = 0; i < m_TimeEvents.Count; i++)
        {
            TimeEvent timeEvent = m_TimeEvents[i];
            if (UnityEngine.Time.time < timeEvent.Time)
                continue;
            m_TimeEvents.RemoveAt(i--);
            timeEvent.CallBack(timeEvent.Param);
        }
    }
}
