using UnityEngine;

namespace Briletec
{
    /// <summary>
    /// Keeps this UI element over a world object, at the point where the main camera shows it.
    /// </summary>
    public class FollowObjectInWorldUI : MonoBehaviour
    {
        private Transform transformToFollow;

        /// <summary>
        /// Null stops the following; the element stays where it was last put.
        /// </summary>
        public Transform TransformToFollow
        {
            get { return transformToFollow; }
            set { transformToFollow = value; }
        }

        /// <summary>
        /// Runs in LateUpdate, after the object and the camera have moved this frame.
        /// </summary>
        void LateUpdate()
        {
            if (transformToFollow != null)
            {
                transform.position = Camera.main.WorldToScreenPoint(transformToFollow.position);
            }
        }
    }
}
