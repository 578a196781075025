using System.Collections.Generic;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Base for popups. The popup layer controller opens them by PopupNameEnum name, hands over
    /// the properties and keeps the popup counts in UIModel.
    /// </summary>
    public class PopupView : UIView
    {
        [Inject]
        private PopupWasClosedSignal popupWasClosedSignal;

        /// <summary>
        /// Panels this popup shows while it is open, such as a back bar. Empty keeps the screen's
        /// panels; a popup that fills it gets the screen's panels back when it closes.
        /// </summary>
        public List<PanelNameEnum> ActivePanels = new List<PanelNameEnum>();

        /// <summary>
        /// Read by the controller after SetProperties, so a popup may decide it per open.
        /// </summary>
        public bool IsFullscreenPopup { get; protected set; }

        /// <summary>
        /// Popups that must be answered set this false; a tap on the background or the phone back
        /// key then leaves them open.
        /// </summary>
        public bool CloseOnTapOnBackground { get; protected set; } = true;

        public virtual void SetProperties(IPopupProperties properties)
        {
        }

        /// <summary>
        /// Hides the popup and reports it with PopupWasClosedSignal, on which the controller
        /// lowers the counts. A popup that is not shown is left alone, so a second call (a button
        /// and a tween both closing) is not counted twice.
        /// </summary>
        public virtual void Close()
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                popupWasClosedSignal.Fire(new PopupWasClosedSignal.Parameter(viewName, IsFullscreenPopup));
            }
        }
    }
}
