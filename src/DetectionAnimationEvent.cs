/*
 * Plays the "light_01" state. Once OnStopAnimator has armed it, the next OnDetectionEnd call stops
 * the Animator and runs the stored callback.
 */
using System;
using UnityEngine;


public class DetectionAnimationEvent : MonoBehaviour
{
    Animator m_Animator;
    bool bStopAnimator;
    Action m_CallBack;

    void Start()
    {
        // The Animator is cached here, so the other methods rely on Start having run first.
        m_Animator = GetComponent<Animator>();
    }
    public void OnPlayAnimator()
    {
        bStopAnimator = false;
        m_Animator.Play("light_01");
    }

    /// <summary>
    /// 指定再动画gameover的时候暂停动画播放
    /// </summary>
    public void OnStopAnimator(Action _CallBack)
    {
        bStopAnimator = true;
        m_CallBack = _CallBack;
    }

    //放这  就是在动画gameover的时候暂停动画播放执行回调函数
    public void OnDetectionEnd()
    {
        if (bStopAnimator)
        {
            m_Animator.Stop();
            if (m_CallBack != null)
            {
                m_CallBack();
            }

        }
    }
}
