/*
 * Lets the player drag the world map camera horizontally once the player is no longer below level
 * 2. Each LateUpdate takes the world-space drag of the current fingers at CameraDistance and keeps
 * only its x part. It then moves the camera the opposite way, clamped between CameraMinX and
 * CameraMaxX.
 */
namespace Briletec
{
    using Lean.Touch;
    using System.Collections.Generic;
    using UnityEngine;
    using Zenject;

    public class WorldMapCamera : GameSceneCamera
    {
        public float CameraMinX;
        public float CameraMaxX;
        [Inject] private PlayerService playerService;
        public float CameraDistance = 10f;

        protected virtual void LateUpdate()
        {
            if (this.playerService.IsBelowLevel2())
            {
                return;
            }

            if (this.Camera != null)
            {
                List<LeanFinger> fingers = LeanTouch.GetFingers(true, 1);

                Vector3 delta = LeanGesture.GetWorldDelta(fingers, this.CameraDistance, this.Camera);
                delta.y = 0f;
                delta.z = 0f;

                // Subtracting the delta makes the map follow the finger: a drag of +2 units moves
                // the camera from x = 10 to x = 8.
                Vector3 position = this.Camera.transform.position - delta;
                this.SetCameraX(position.x);
            }
        }

        public void SetCameraX(float x)
        {
            Vector3 pos = this.Camera.transform.position;
            // Only x changes. For example, with limits 0 and 50, a request for 60 lands on 50.
            pos.x = Mathf.Clamp(x, this.CameraMinX, this.CameraMaxX);
            this.Camera.transform.position = pos;
        }
    }
}
