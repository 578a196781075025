/*
 * Points a tutorial arrow at a UI element. Callers set the container's rotation and the image's
 * offset once, then assign RectTransformToFollow. From then on, LateUpdate moves the whole arrow
 * to the target's position in the parent canvas's space every frame.
 */
namespace Briletec
{
    using UnityEngine;

    public class TutorialArrowView : MonoBehaviour
    {
        public RectTransform ArrowRectTransform;
        public RectTransform ArrowContainerRectTransform;
        public RectTransform ArrowImageRectTransform;

        private RectTransform _canvasRectTransform;
        private RectTransform canvasRectTransform
        {
            // Looks up the RectTransform of the nearest parent Canvas on first use and caches it,
            // so the arrow must sit under a Canvas.
            get { return this._canvasRectTransform ?? (this._canvasRectTransform = this.GetComponentInParent<Canvas>().GetComponent<RectTransform>()); }
        }

        private RectTransform rectTransformToFollow;
        public RectTransform RectTransformToFollow
        {
            get { return this.rectTransformToFollow; }
            set { this.rectTransformToFollow = value; }
        }

        public void SetRotation(int xAngle, int yAngle, int zAngle)
        {
            this.ArrowContainerRectTransform.rotation = Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void SetOffset(int offset)
        {
            // The offset is negated on x. A positive offset moves the image left along the
            // container's rotated x axis; for example, 100 gives an anchored position of (-100,
            // 0).
            this.ArrowImageRectTransform.anchoredPosition = new Vector2(-offset, 0);
        }

        void LateUpdate()
        {
            // Positioning in LateUpdate reads the target after this frame's Update calls have
            // moved it. A null target stops the arrow following and leaves it where it last was.
            if (this.rectTransformToFollow != null)
            {
                this.ArrowRectTransform.anchoredPosition = RectTransformHelper.GetTargetPosition(this.rectTransformToFollow, this.canvasRectTransform);
            }
        }
    }
}
