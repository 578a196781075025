using UnityEngine;

namespace Briletec
{
    public static class RectTransformHelper
    {
        /// <summary>
        /// Position of target in the space of the canvas, for use as anchoredPosition of an
        /// element anchored at the canvas centre. The canvas is taken as unrotated.
        /// </summary>
        public static Vector2 GetTargetPosition(RectTransform target, RectTransform canvasRect)
        {
            Vector3 offset = target.position - canvasRect.position;
            Vector3 scale = canvasRect.localScale;
            return new Vector2(offset.x / scale.x, offset.y / scale.y);
        }
    }
}
