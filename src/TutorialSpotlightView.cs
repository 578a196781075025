/*
 * Darkens the screen around a tutorial target. Its images share one black tint whose alpha is set
 * by SetAlpha. When RectTransformToFollow is set, LateUpdate snaps the spotlight rect to that UI
 * element's canvas position and size every frame.
 */
namespace Briletec
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class TutorialSpotlightView : MonoBehaviour
    {
        public GameObject HoleCircle;
        public Image HoleCircleImage;
        public List<Image> AllImages;
        public RectTransform TutorialSpotlightTransform;

        private RectTransform _canvasRectTransform;
        private RectTransform canvasRectTransform
        {
            // Finds and caches the RectTransform of the parent Canvas on first use; the view must
            // sit under a Canvas.
            get { return this._canvasRectTransform ?? (this._canvasRectTransform = this.GetComponentInParent<Canvas>().GetComponent<RectTransform>()); }
        }

        private RectTransform rectTransformToFollow;
        public RectTransform RectTransformToFollow
        {
            get { return this.rectTransformToFollow; }
            set { this.rectTransformToFollow = value; }
        }

        void Awake()
        {
            // At Awake this replaces any list assigned in the inspector with every Image under
            // this object. Children inactive at that moment are left out.
            this.AllImages = this.GetComponentsInChildren<Image>().ToList();
        }

        public void SetAlpha(float alpha)
        {
            foreach (Image image in this.AllImages)
            {
                // The colour is rebuilt from black on each call, so any earlier tint is replaced
                // and only alpha varies; for example, 0.5 gives half-transparent black.
                Color imageColor = Color.black;
                imageColor.a = alpha;
                image.color = imageColor;
            }
        }

        void LateUpdate()
        {
            if (this.rectTransformToFollow != null)
            {
                this.TutorialSpotlightTransform.anchoredPosition = RectTransformHelper.GetTargetPosition(this.rectTransformToFollow, this.canvasRectTransform);
                // Scale is forced to 1 and the size copied from the target. This undoes the scaled
                // 300 by 300 rect used for world-object spotlights.
                this.TutorialSpotlightTransform.localScale = Vector3.one;
                this.TutorialSpotlightTransform.sizeDelta = this.rectTransformToFollow.sizeDelta;
            }
        }
    }
}
