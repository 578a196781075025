// Stand-in for the Unity engine's Graphic, MaskableGraphic, Image and RawImage (UnityEngine.UI), written for this project's callers.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A UI element that draws; holds its tint and whether it catches pointer presses.</summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget { get; set; } = true;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    /// <summary>Shows a sprite; a filled image shows only fillAmount (0..1) of it.</summary>
    public class Image : MaskableGraphic
    {
        private float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        public bool preserveAspect { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    /// <summary>Shows a texture as it is, e.g. a render texture.</summary>
    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }
}
