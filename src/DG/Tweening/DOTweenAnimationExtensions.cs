/*
 * Adds a Component extension that tests whether the component is an instance of T.
 */
using DG.Tweening;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        public static bool IsSameOrSubclassOf<T>(this Component t)
        {
            return (object)t is T;
        }
    }
}
