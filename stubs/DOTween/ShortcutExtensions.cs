// Stand-in for DOTween's shortcut extensions on engine objects (DG.Tweening), written for this project's callers.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens of engine object values. Each reads its start value when it starts (after its
    /// delay) and is killed quietly if its target has been destroyed meanwhile.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return Make(target, duration,
                () => start = target.localScale,
                f => target.localScale = Vector3.LerpUnclamped(start, endValue, f));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return Make(target, duration,
                () => start = target.position,
                f => target.position = Vector3.LerpUnclamped(start, endValue, f));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return Make(target, duration,
                () => start = target.position.x,
                f =>
                {
                    Vector3 p = target.position;
                    p.x = start + (endValue - start) * f;
                    target.position = p;
                });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return Make(target, duration,
                () => start = target.localPosition,
                f => target.localPosition = Vector3.LerpUnclamped(start, endValue, f));
        }

        /// <summary>
        /// Turns to the given euler angles. Fast takes the shortest way on each axis;
        /// FastBeyond360 turns by exactly the difference, full turns included.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return Make(target, duration,
                () =>
                {
                    start = target.rotation.eulerAngles;
                    change = endValue - start;
                    if (mode == RotateMode.Fast)
                    {
                        change = new Vector3(ShortestAngle(change.x), ShortestAngle(change.y), ShortestAngle(change.z));
                    }
                },
                f =>
                {
                    Vector3 e = start + change * f;
                    target.rotation = Quaternion.Euler(e.x, e.y, e.z);
                });
        }

        /// <summary>Shakes the local rotation by up to strength degrees per axis, ending where it began.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Quaternion start = Quaternion.identity;
            // The randomness argument is ignored in this stub: each axis gets an independent
            // random value in the range of its strength. In DOTween, randomness varies the
            // direction of each shake, and 0 shakes along a single direction.
            var shake = new Shake(duration, strength, vibrato, fadeOut);
            return Make(target, duration,
                () => start = target.localRotation,
                f =>
                {
                    Vector3 o = shake.Offset(f);
                    target.localRotation = f >= 1f ? start : start * Quaternion.Euler(o.x, o.y, o.z);
                }).SetEase(Ease.Linear);
        }

        /// <summary>Shakes the local position by up to strength per axis, ending where it began.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 start = Vector3.zero;
            // As in DOShakeRotation, randomness is ignored here, unlike in DOTween.
            var shake = new Shake(duration, strength, vibrato, fadeOut);
            return Make(target, duration,
                () => start = target.localPosition,
                f => target.localPosition = f >= 1f ? start : start + shake.Offset(f, snapping)).SetEase(Ease.Linear);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            float start = 0f;
            return Make(target, duration,
                () => start = target.anchoredPosition.y,
                f =>
                {
                    Vector2 p = target.anchoredPosition;
                    p.y = start + (endValue - start) * f;
                    target.anchoredPosition = p;
                });
        }

        /// <summary>Shakes the anchored position by up to strength per axis, ending where it began.</summary>
        public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, Vector2 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector2 start = Vector2.zero;
            // As in DOShakeRotation, randomness is ignored here, unlike in DOTween.
            var shake = new Shake(duration, strength, vibrato, fadeOut);
            return Make(target, duration,
                () => start = target.anchoredPosition,
                f => target.anchoredPosition = f >= 1f ? start : start + (Vector2)shake.Offset(f, snapping)).SetEase(Ease.Linear);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = default(Color);
            return Make(target, duration,
                () => start = target.color,
                f => target.color = Color.LerpUnclamped(start, endValue, f));
        }

        /// <summary>Fades the alpha to endValue, leaving r, g and b as they are.</summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float start = 0f;
            return Make(target, duration,
                () => start = target.color.a,
                f =>
                {
                    Color c = target.color;
                    c.a = start + (endValue - start) * f;
                    target.color = c;
                });
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            Color start = default(Color);
            return Make(target, duration,
                () => start = target.color,
                f => target.color = Color.LerpUnclamped(start, endValue, f));
        }

        /// <summary>Kills the tweens running on this material; complete lets them finish first.</summary>
        public static int DOKill(this Material target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        private static Tweener Make(object target, float duration, Action capture, Action<float> apply)
        {
            var t = new Tweener(target, duration, capture, apply);
            DOTween.Add(t);
            return t;
        }

        private static float ShortestAngle(float degrees)
        {
            float d = degrees % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>Random offsets, a new one vibrato times a second, shrinking to nothing when fading out.</summary>
        private class Shake
        {
            private readonly float duration;
            private readonly Vector3 strength;
            private readonly int vibrato;
            private readonly bool fadeOut;
            private int step = -1;
            private Vector3 direction;

            public Shake(float duration, Vector3 strength, int vibrato, bool fadeOut)
            {
                this.duration = duration;
                this.strength = strength;
                this.vibrato = Math.Max(1, vibrato);
                this.fadeOut = fadeOut;
            }

            public Vector3 Offset(float f, bool snapping = false)
            {
                int current = (int)(f * duration * vibrato);
                if (current != step)
                {
                    step = current;
                    direction = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
                }
                float scale = fadeOut ? 1f - f : 1f;
                var offset = new Vector3(direction.x * strength.x * scale, direction.y * strength.y * scale, direction.z * strength.z * scale);
                if (snapping)
                {
                    offset = new Vector3((float)Math.Round(offset.x), (float)Math.Round(offset.y), (float)Math.Round(offset.z));
                }
                return offset;
            }
        }
    }
}
