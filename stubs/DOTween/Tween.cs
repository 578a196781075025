// Stand-in for DOTween's tweens, sequences and their settings (DG.Tweening), written for this project's callers.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        InCubic,
        OutCubic,
        OutQuad,
        OutQuint,
        InCirc,
        OutBounce
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    /// <summary>
    /// Something that runs over time on the frame loop: waits its delay, then plays its duration
    /// once per loop (-1 loops: forever). When the last loop ends the end value is in place and
    /// OnComplete runs; the tween is then gone. Kill stops it where it is, without OnComplete.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool ignoreTimeScale;

        internal bool isPlaying = true;
        internal bool isKilled;
        internal bool isComplete;

        private float elapsedDelay;
        private float position;
        private int completedLoops;
        private bool started;

        /// <summary>Delay plus all loops; infinite for endless loops.</summary>
        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        public void Kill(bool complete = false)
        {
            if (isKilled)
            {
                return;
            }
            if (complete && !isComplete && loops >= 0)
            {
                Advance(float.MaxValue);
            }
            isKilled = true;
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Play()
        {
            if (!isKilled && !isComplete)
            {
                isPlaying = true;
            }
        }

        /// <summary>Moves the tween on by dt seconds; returns true once it has completed.</summary>
        internal bool Advance(float dt)
        {
            if (isKilled || isComplete)
            {
                return isComplete;
            }

            if (elapsedDelay < delay)
            {
                float use = Math.Min(dt, delay - elapsedDelay);
                elapsedDelay += use;
                dt -= use;
                if (elapsedDelay < delay)
                {
                    return false;
                }
            }

            if (!started)
            {
                started = true;
                if (!Start())
                {
                    isKilled = true;
                    return false;
                }
            }

            while (true)
            {
                float left = duration - position;
                if (dt < left)
                {
                    position += dt;
                    if (!Apply(position))
                    {
                        isKilled = true;
                    }
                    return false;
                }

                dt -= left;
                position = duration;
                if (!Apply(duration))
                {
                    isKilled = true;
                    return false;
                }
                completedLoops++;

                if (loops >= 0 && completedLoops >= loops)
                {
                    isComplete = true;
                    isPlaying = false;
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                    return true;
                }

                // Next loop starts over from the start value.
                position = 0f;
                Restart();
                if (duration <= 0f)
                {
                    // An empty loop is played once per frame.
                    return false;
                }
            }
        }

        /// <summary>Called when the tween starts after its delay; false if its target is gone.</summary>
        internal abstract bool Start();

        /// <summary>Puts the value for the time within the current loop; false if the target is gone.</summary>
        internal abstract bool Apply(float time);

        /// <summary>Called when a new loop begins.</summary>
        internal virtual void Restart()
        {
        }

        /// <summary>Rewinds to before the start (used when an enclosing sequence loops).</summary>
        internal void Rewind()
        {
            elapsedDelay = 0f;
            position = 0f;
            completedLoops = 0;
            isComplete = false;
            Restart();
        }

        internal float EasedFraction(float time)
        {
            float t = duration > 0f ? Math.Min(1f, Math.Max(0f, time / duration)) : 1f;
            return Easing.Evaluate(ease, t);
        }

        internal static bool IsGone(object target)
        {
            var unityObject = target as UnityEngine.Object;
            return target is UnityEngine.Object && unityObject == null;
        }
    }

    /// <summary>A tween that moves one value from where it is at its start to an end value.</summary>
    public class Tweener : Tween
    {
        private readonly Action capture;
        private readonly Action<float> apply;

        /// <summary>capture reads the start value; apply puts the value for an eased fraction 0..1.</summary>
        internal Tweener(object target, float duration, Action capture, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.capture = capture;
            this.apply = apply;
        }

        internal override bool Start()
        {
            if (IsGone(target))
            {
                return false;
            }
            capture();
            return true;
        }

        internal override bool Apply(float time)
        {
            if (IsGone(target))
            {
                return false;
            }
            apply(EasedFraction(time));
            return true;
        }
    }

    /// <summary>
    /// Tweens laid out on a time line; the children play at their place in it, and the sequence
    /// completes after the last of them (and its intervals).
    /// </summary>
    public class Sequence : Tween
    {
        private class Entry
        {
            public float at;
            public Tween tween;
        }

        private readonly List<Entry> entries = new List<Entry>();
        private float lastTime;

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Adopt(t);
            entries.Add(new Entry { at = atPosition, tween = t });
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            foreach (Entry entry in entries)
            {
                entry.at += interval;
            }
            duration += interval;
            return this;
        }

        internal override bool Start()
        {
            return true;
        }

        internal override bool Apply(float time)
        {
            float from = lastTime;
            lastTime = time;
            // Children play in the order they were placed; each moves on by the part of
            // [from, time] that falls into its own span.
            foreach (Entry entry in entries)
            {
                Tween child = entry.tween;
                if (child.isKilled || child.isComplete)
                {
                    continue;
                }
                float childFrom = Math.Max(0f, from - entry.at);
                float childTo = time - entry.at;
                if (childTo < 0f)
                {
                    continue;
                }
                child.Advance(Math.Max(0f, childTo - childFrom));
            }
            return true;
        }

        internal override void Restart()
        {
            // A new loop plays every child again from its start value.
            lastTime = 0f;
            foreach (Entry entry in entries)
            {
                entry.tween.Rewind();
            }
        }
    }

    /// <summary>Settings that return the tween they were called on, for chaining.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>Number of times to play; -1 plays forever and never completes.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            return t;
        }

        /// <summary>Sets the callback run on completion (replacing an earlier one).</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    internal static class Easing
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    {
                        float u = t - 1f;
                        return u * u * u + 1f;
                    }
                case Ease.OutQuint:
                    {
                        float u = t - 1f;
                        return u * u * u * u * u + 1f;
                    }
                case Ease.InCirc:
                    return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutBounce:
                    return OutBounce(t);
                default:
                    return -t * (t - 2f);
            }
        }

        private static float OutBounce(float t)
        {
            if (t < 1f / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
