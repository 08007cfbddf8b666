/*
 * Runs OnEndCallBack when OnAnimationEnd is called, and does nothing when no callback is set.
 */
using System;
using UnityEngine;

public class DetectionAnimationEnd : MonoBehaviour
{
    public Action OnEndCallBack;

    public void OnAnimationEnd()
    {
        if (OnEndCallBack != null)
        {
            OnEndCallBack();
        }
    }


}
