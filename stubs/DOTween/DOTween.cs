// Stand-in for DOTween's engine (DG.Tweening.DOTween, DOVirtual), written for this project's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Makes tweens and runs them: every frame a hidden updater on a DontDestroyOnLoad object
    /// moves each playing tween on by the frame's time (scaled time, unless the tween ignores
    /// the time scale).
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenUpdater updater;

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            Add(sequence);
            return sequence;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0f;
            var t = new Tweener(null, duration,
                () => start = getter(),
                f => setter(start + (endValue - start) * f));
            Add(t);
            return t;
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int start = 0;
            var t = new Tweener(null, duration,
                () => start = getter(),
                f => setter((int)Math.Round(start + (endValue - start) * (double)f)));
            Add(t);
            return t;
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            Vector2 start = Vector2.zero;
            var t = new Tweener(null, duration,
                () => start = getter(),
                f => setter(start + (endValue - start) * f));
            Add(t);
            return t;
        }

        /// <summary>Kills every tween whose target is the given object; complete lets them finish first.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target != null && t.target.Equals(targetOrId) && !t.isKilled)
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        internal static void Add(Tween t)
        {
            EnsureUpdater();
            tweens.Add(t);
        }

        /// <summary>A tween placed into a sequence is run by the sequence, no longer by itself.</summary>
        internal static void Adopt(Tween t)
        {
            tweens.Remove(t);
        }

        private static void EnsureUpdater()
        {
            if (updater != null)
            {
                return;
            }
            // Tweens left from before the updater was destroyed (e.g. the engine was reset)
            // belong to a world that is gone.
            tweens.Clear();
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            updater = go.AddComponent<DOTweenUpdater>();
        }

        internal static void Update()
        {
            float scaled = Time.deltaTime;
            float unscaled = Time.unscaledDeltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.isKilled && !t.isComplete && t.isPlaying)
                {
                    t.Advance(t.ignoreTimeScale ? unscaled : scaled);
                }
                if (t.isKilled || t.isComplete)
                {
                    tweens.Remove(t);
                }
            }
        }

        internal static void Clear(DOTweenUpdater destroyed)
        {
            if (ReferenceEquals(updater, destroyed))
            {
                tweens.Clear();
            }
        }
    }

    /// <summary>The hidden component whose Update runs the tweens.</summary>
    internal class DOTweenUpdater : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update();
        }

        private void OnDestroy()
        {
            DOTween.Clear(this);
        }
    }

    public static class DOVirtual
    {
        /// <summary>Runs the callback after the delay (by default in real time, ignoring the time scale).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence();
            s.AppendInterval(delay);
            s.OnComplete(callback);
            s.ignoreTimeScale = ignoreTimeScale;
            return s;
        }
    }
}
