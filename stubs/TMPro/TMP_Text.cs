// Stand-in for TextMesh Pro's text components (TMPro), written for this project's callers.
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>Text shown by TextMesh Pro; holds the string and (through Graphic) the colour.</summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        private string m_text = string.Empty;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }

    /// <summary>Text on a UI canvas.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>Text in the 3D world.</summary>
    public class TextMeshPro : TMP_Text
    {
    }
}
