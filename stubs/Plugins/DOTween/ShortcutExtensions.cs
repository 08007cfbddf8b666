// Replacement for DOTween (outside plug-in, not served by any registry): ShortcutExtensions, the DO* calls on a Transform.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => start = target.localPosition.y,
                f =>
                {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(p.x, start + (endValue - start) * f, p.z);
                });
        }

        // Turns each axis the short way round to the end angles.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return new Tweener(target, duration,
                () =>
                {
                    start = target.localEulerAngles;
                    change = new Vector3(ShortAngle(endValue.x - start.x), ShortAngle(endValue.y - start.y), ShortAngle(endValue.z - start.z));
                },
                f => target.localEulerAngles = start + change * f);
        }

        static float ShortAngle(float a)
        {
            a %= 360f;
            if (a > 180f) a -= 360f;
            if (a < -180f) a += 360f;
            return a;
        }

        // Plays forward every tween of this target that has not completed.
        public static int DOPlayForward(this Component target)
        {
            int n = 0;
            foreach (Tween t in DOTweenRunner.tweens)
                if (t.target == (object)target && !t.isComplete) { t.isPlaying = true; n++; }
            return n;
        }

        public static int DOPause(this Component target)
        {
            int n = 0;
            foreach (Tween t in DOTweenRunner.tweens)
                if (t.target == (object)target && t.isPlaying) { t.isPlaying = false; n++; }
            return n;
        }
    }
}
