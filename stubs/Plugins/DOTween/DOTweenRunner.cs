// Replacement for DOTween (outside plug-in, not served by any registry): the hidden object that advances the tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner sRunner;
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (sRunner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                sRunner = go.AddComponent<DOTweenRunner>();
            }
            tweens.Add(tween);
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
                if (!tween.Advance(Time.deltaTime)) tweens.Remove(tween);
        }
    }
}
