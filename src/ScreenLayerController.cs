using UnityEngine;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Shows one screen at a time on OpenScreenSignal and sets UIModel.ActiveScreen.
    /// </summary>
    public class ScreenLayerController : UILayerController<ScreenView>
    {
        /// <summary>
        /// Subscribed on injection, since Awake of an added component runs before it.
        /// </summary>
        [Inject]
        private void ListenToSignals()
        {
            openScreenSignal.Listen(OnOpenScreen);
        }

        /// <summary>
        /// Popups belong to the screen they were opened over, so they close first. The old screen
        /// is disabled before the new one is enabled, and ActiveScreen is set before the panels
        /// open, since the bottom bar reads it. SetProperties comes last: the popup screen and the
        /// shop screen open a popup there, whose panels must not be replaced by the screen's.
        /// </summary>
        private void OnOpenScreen(OpenScreenSignal.Parameter parameter)
        {
            var screenName = parameter.ScreenNameEnum.ToString();

            closeAllPopupsSignal.Fire();

            var screenView = viewList.Find(view => view.ViewName == screenName);
            if (screenView == null)
            {
                screenView = LoadUIView("ui", screenName);
                if (screenView == null)
                {
                    // LoadUIView keeps a null entry for a prefab without a screen; it is dropped
                    // so later passes over the list do not meet it.
                    viewList.Remove(null);
                    Debug.LogWarning("ScreenLayerController: the ui bundle holds no screen view " + screenName + "; it is not shown");
                    return;
                }
            }

            var isOpen = uiModel.ActiveScreen == screenView;

            DeactivateAllViewsBut(new[] { screenName });
            uiModel.ActiveScreen = screenView;

            if (!isOpen)
            {
                screenView.gameObject.SetActive(true);
                EnableUiView(screenView);
            }

            openPanelsSignal.Fire(screenView.ActivePanels);
            screenView.SetProperties(parameter.ScreenProperties);
        }
    }
}
