// Replacement for NGUI (outside plug-in, not served by any registry): EventDelegate. One set in a
// prefab (as NGUI's inspector sets it) names a target component and its method.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    Callback mCallback;
    public bool oneShot;

    public EventDelegate() { }

    public EventDelegate(Callback call) { mCallback = call; }

    public void Execute()
    {
        if (mCallback == null && mTarget != null) mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, mMethodName);
        if (mCallback != null) mCallback();
    }

    // Adds the callback unless the list already holds the same one.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list)
            if (del.mCallback == callback) return del;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    // Runs every delegate of the list (a snapshot, so callbacks may change it); one-shot ones are removed.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del.oneShot) list.Remove(del);
            del.Execute();
        }
    }
}
