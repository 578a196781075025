using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;

namespace Briletec
{
    /// <summary>
    /// Hands Lean Touch's finger down, up and tap to the ITouchableObject under the finger, as the
    /// main camera sees it: tiles, items, islands, fishgrounds, the seagull, spot boxes and the
    /// video bottle.
    /// </summary>
    public class TouchDispatcher : MonoBehaviour
    {
        /// <summary>
        /// How far from an object's screen point, in pixels, a finger still counts as on it.
        /// </summary>
        private const float TouchRadius = 100f;

        /// <summary>
        /// The object each finger went down on; it gets the finger's up even if the finger has
        /// moved off it.
        /// </summary>
        private readonly Dictionary<LeanFinger, ITouchableObject> touchedObjects = new Dictionary<LeanFinger, ITouchableObject>();

        /// <summary>
        /// Lean Touch's events are static, so they are left on disable; otherwise a torn-down scene
        /// would still get touches.
        /// </summary>
        void OnEnable()
        {
            LeanTouch.OnFingerDown += OnFingerDown;
            LeanTouch.OnFingerUp += OnFingerUp;
            LeanTouch.OnFingerTap += OnFingerTap;
        }

        void OnDisable()
        {
            LeanTouch.OnFingerDown -= OnFingerDown;
            LeanTouch.OnFingerUp -= OnFingerUp;
            LeanTouch.OnFingerTap -= OnFingerTap;
            touchedObjects.Clear();
        }

        private void OnFingerDown(LeanFinger finger)
        {
            ITouchableObject touchableObject = FindTouchableObject(finger);

            if (touchableObject != null)
            {
                touchedObjects[finger] = touchableObject;
                touchableObject.OnTouchDown();
            }
        }

        private void OnFingerUp(LeanFinger finger)
        {
            ITouchableObject touchableObject;

            if (touchedObjects.TryGetValue(finger, out touchableObject))
            {
                touchedObjects.Remove(finger);
                touchableObject.OnTouchUp();
            }
        }

        /// <summary>
        /// A tap goes to the object under the finger where it was lifted.
        /// </summary>
        private void OnFingerTap(LeanFinger finger)
        {
            ITouchableObject touchableObject = FindTouchableObject(finger);

            if (touchableObject != null)
            {
                touchableObject.OnTouchTap();
            }
        }

        /// <summary>
        /// Stands in for a physics ray from the camera: of the active touchable objects in front
        /// of the camera whose collider, if they have one, is switched on (hidden and collected
        /// items switch theirs off), the one whose screen point is nearest the finger, within the
        /// radius, is taken; at equal distance the one nearer the camera. Fingers that started on
        /// the UI reach no world object.
        /// </summary>
        private ITouchableObject FindTouchableObject(LeanFinger finger)
        {
            Camera camera = Camera.main;

            if (camera == null || finger.StartedOverGui)
            {
                return null;
            }

            ITouchableObject nearestObject = null;
            float nearestDistance = TouchRadius * TouchRadius;
            float nearestDepth = float.MaxValue;

            foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
            {
                ITouchableObject touchableObject = behaviour as ITouchableObject;

                if (touchableObject == null || !behaviour.isActiveAndEnabled)
                {
                    continue;
                }

                Collider collider = behaviour.GetComponent<Collider>();

                if (collider != null && !collider.enabled)
                {
                    continue;
                }

                Vector3 screenPoint = camera.WorldToScreenPoint(behaviour.transform.position);

                if (screenPoint.z < 0)
                {
                    continue;
                }

                float dx = screenPoint.x - finger.ScreenPosition.x;
                float dy = screenPoint.y - finger.ScreenPosition.y;
                float distance = dx * dx + dy * dy;

                if (distance < nearestDistance || (distance == nearestDistance && screenPoint.z < nearestDepth))
                {
                    nearestObject = touchableObject;
                    nearestDistance = distance;
                    nearestDepth = screenPoint.z;
                }
            }

            return nearestObject;
        }
    }
}
