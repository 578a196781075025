using System.Collections.Generic;

namespace Briletec
{
    /// <summary>
    /// Base for full screens. The screen layer controller shows one at a time by ScreenNameEnum
    /// name and then opens its panels.
    /// </summary>
    public class ScreenView : UIView
    {
        /// <summary>
        /// The panels shown with this screen. Set in the inspector, or by screens that change them
        /// at run time; the list is fired as it is with OpenPanelsSignal.
        /// </summary>
        public List<PanelNameEnum> ActivePanels = new List<PanelNameEnum>();

        /// <summary>
        /// Called on every OpenScreenSignal for this screen, after it is enabled and its panels
        /// are opened. The properties are often null.
        /// </summary>
        public virtual void SetProperties(IScreenProperties properties)
        {
        }
    }
}
