/*
 * Holds UI state shared between views: the home screen, the active screen and the popup counts.
 * The ActiveFullscreenPopups and FullscreenDialogHeader setters store the value and fire their
 * signal on every assignment, even when the value is unchanged. ActivePopups is a plain field and
 * fires nothing.
 */
using Zenject;

namespace Briletec
{
    public class UIModel
    {
        [Inject]
        private FullscreenDialogHeaderSignalChanged fullscreenDialogHeaderSignalChanged;

        [Inject]
        private FullscreenPopupCountChangedSignal fullscreenPopupCountChangedSignal;

        public ScreenNameEnum CurrentHomeScreen;
        public ScreenView ActiveScreen;
        public int ActivePopups;

        private int activeFullscreenPopups;
        public int ActiveFullscreenPopups
        {
            get { return activeFullscreenPopups; }
            set
            {
                activeFullscreenPopups = value;
                // The new count travels in a fresh Parameter object each time.
                fullscreenPopupCountChangedSignal.Fire(new FullscreenPopupCountChangedSignal.Parameter(activeFullscreenPopups));
            }
        }

        private string fullscreenDialogHeader;

        public string FullscreenDialogHeader
        {
            get { return fullscreenDialogHeader; }
            set
            {
                fullscreenDialogHeader = value;
                fullscreenDialogHeaderSignalChanged.Fire(fullscreenDialogHeader);
            }
        }

        public bool ArePopupsOpen()
        {
            // Popups count as open only when the count is above zero.
            return ActivePopups > 0;
        }
    }
}
