// Replacement for DOTween (outside plug-in, not served by any registry): Tween, Tweener and TweenCallback.
// A tween runs from the value its target has when it first plays to the end value, over its duration,
// advanced each frame by DOTweenRunner.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal bool autoKill = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal AnimationCurve easeCurve;
        internal TweenCallback onComplete;

        bool mStarted;
        float mElapsed;

        protected abstract void Startup();
        protected abstract void Apply(float easedFactor);

        // Returns false once the tween is done with and can be dropped.
        internal bool Advance(float deltaTime)
        {
            if (isComplete) return !autoKill;
            if (!isPlaying) return true;
            if (target is UnityEngine.Object && (UnityEngine.Object)target == null) return false;
            if (!mStarted)
            {
                mStarted = true;
                Startup();
            }
            mElapsed += deltaTime;
            float t = duration > 0f ? Mathf.Clamp(mElapsed / duration, 0f, 1f) : 1f;
            // With no curve set, DOTween's default ease (out-quad) is used.
            Apply(easeCurve != null ? easeCurve.Evaluate(t) : 1f - (1f - t) * (1f - t));
            if (t < 1f) return true;
            isComplete = true;
            isPlaying = false;
            if (onComplete != null) onComplete();
            return !autoKill;
        }
    }

    public class Tweener : Tween
    {
        readonly Action mStartup;
        readonly Action<float> mApply;

        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            mStartup = startup;
            mApply = apply;
            DOTweenRunner.Add(this);
        }

        protected override void Startup() { mStartup(); }
        protected override void Apply(float easedFactor) { mApply(easedFactor); }
    }
}
