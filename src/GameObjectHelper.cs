using UnityEngine;

namespace Briletec
{
    public static class GameObjectHelper
    {
        /// <summary>
        /// Destroys every direct child of parent, and with it their children. As with any
        /// Destroy, they go at the end of the frame.
        /// </summary>
        public static void RemoveAllChildren(GameObject parent)
        {
            Transform parentTransform = parent.transform;
            foreach (Transform child in parentTransform.GetComponentsInChildren<Transform>(true))
            {
                if (child.parent == parentTransform)
                    Object.Destroy(child.gameObject);
            }
        }
    }
}
