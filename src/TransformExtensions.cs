using UnityEngine;

namespace Briletec
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Finds the transform with the given name among the transform itself and all its
        /// children, inactive ones included, searching depth-first; null when none matches.
        /// </summary>
        public static Transform Search(this Transform target, string name)
        {
            foreach (Transform child in target.GetComponentsInChildren<Transform>(true))
            {
                if (child.name == name)
                    return child;
            }
            return null;
        }
    }
}
