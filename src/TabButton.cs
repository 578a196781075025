/*
 * Selecting a tab makes its button non-interactable, so the selected tab can't be pressed again.
 */
using UnityEngine.UI;

namespace Briletec
{
    public class TabButton : Button
    {
        public virtual void SetTabSelected(bool tabSelected, bool instant = false)
        {
            interactable = !tabSelected;
        }
    }
}
