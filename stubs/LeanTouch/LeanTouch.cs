// Stand-in for Lean Touch's LeanTouch, LeanFinger and LeanGesture (Lean.Touch), written for this project's callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    /// <summary>
    /// One finger on the screen. There is no touch device: fingers come only from the stub-only
    /// LeanTouch.Simulate* calls.
    /// </summary>
    public class LeanFinger
    {
        public int Index;

        /// <summary>True while the finger is on the screen.</summary>
        public bool Set;

        /// <summary>True if the finger came down over a UI element.</summary>
        public bool StartedOverGui;

        public Vector2 StartScreenPosition;
        public Vector2 LastScreenPosition;
        public Vector2 ScreenPosition;

        /// <summary>When the finger came down (Time.realtimeSinceStartup).</summary>
        public float StartTime;

        /// <summary>Movement from where the finger came down to where it was lifted.</summary>
        public Vector2 SwipeScreenDelta;
    }

    public static class LeanTouch
    {
        /// <summary>A lift within this many seconds of the press is a tap or swipe.</summary>
        public const float TapThreshold = 0.2f;

        /// <summary>Pixels a quick press must move to count as a swipe rather than a tap.</summary>
        public const float SwipeThreshold = 100f;

        /// <summary>The fingers on the screen now.</summary>
        public static readonly List<LeanFinger> Fingers = new List<LeanFinger>();

        public static event Action<LeanFinger> OnFingerDown;
        public static event Action<LeanFinger> OnFingerUp;
        public static event Action<LeanFinger> OnFingerTap;
        public static event Action<LeanFinger> OnFingerSwipe;

        /// <summary>
        /// The fingers on the screen, leaving out those that came down over the UI if asked; if a
        /// count is required and the number differs, none.
        /// </summary>
        public static List<LeanFinger> GetFingers(bool ignoreIfStartedOverGui, int requiredFingerCount = 0)
        {
            var result = new List<LeanFinger>();
            foreach (LeanFinger finger in Fingers)
            {
                if (ignoreIfStartedOverGui && finger.StartedOverGui)
                {
                    continue;
                }
                result.Add(finger);
            }
            if (requiredFingerCount > 0 && result.Count != requiredFingerCount)
            {
                result.Clear();
            }
            return result;
        }

        /// <summary>Stub-only: a finger comes down at the screen position.</summary>
        public static LeanFinger SimulateDown(Vector2 screenPosition, bool overGui = false)
        {
            int index = 0;
            while (Fingers.Exists(f => f.Index == index))
            {
                index++;
            }
            var finger = new LeanFinger
            {
                Index = index,
                Set = true,
                StartedOverGui = overGui,
                StartScreenPosition = screenPosition,
                LastScreenPosition = screenPosition,
                ScreenPosition = screenPosition,
                StartTime = Time.realtimeSinceStartup
            };
            Fingers.Add(finger);
            OnFingerDown?.Invoke(finger);
            return finger;
        }

        /// <summary>
        /// Stub-only: the most recent finger is lifted at the screen position. A quick lift is a tap
        /// when it moved less than SwipeThreshold, else a swipe.
        /// </summary>
        public static void SimulateUp(Vector2 screenPosition)
        {
            if (Fingers.Count == 0)
            {
                return;
            }
            LeanFinger finger = Fingers[Fingers.Count - 1];
            Fingers.Remove(finger);
            finger.LastScreenPosition = finger.ScreenPosition;
            finger.ScreenPosition = screenPosition;
            finger.Set = false;
            finger.SwipeScreenDelta = screenPosition - finger.StartScreenPosition;

            OnFingerUp?.Invoke(finger);
            if (Time.realtimeSinceStartup - finger.StartTime <= TapThreshold)
            {
                if (finger.SwipeScreenDelta.magnitude < SwipeThreshold)
                {
                    OnFingerTap?.Invoke(finger);
                }
                else
                {
                    OnFingerSwipe?.Invoke(finger);
                }
            }
        }

        /// <summary>Stub-only: a quick press and lift at the screen position.</summary>
        public static void SimulateTap(Vector2 screenPosition, bool overGui = false)
        {
            SimulateDown(screenPosition, overGui);
            SimulateUp(screenPosition);
        }
    }

    public static class LeanGesture
    {
        /// <summary>
        /// How far the fingers moved since last frame, in world units at the given distance from
        /// the camera (averaged over the fingers).
        /// </summary>
        public static Vector3 GetWorldDelta(List<LeanFinger> fingers, float distance, Camera camera)
        {
            if (fingers == null || fingers.Count == 0 || camera == null)
            {
                return Vector3.zero;
            }
            Vector3 sum = Vector3.zero;
            foreach (LeanFinger finger in fingers)
            {
                Vector3 last = camera.ScreenToWorldPoint(new Vector3(finger.LastScreenPosition.x, finger.LastScreenPosition.y, distance));
                Vector3 now = camera.ScreenToWorldPoint(new Vector3(finger.ScreenPosition.x, finger.ScreenPosition.y, distance));
                sum = sum + (now - last);
            }
            return sum / fingers.Count;
        }
    }
}
