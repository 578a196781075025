using UnityEngine;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Opens and closes overlays by name. Several overlays may be open at once.
    /// </summary>
    public class OverlayLayerController : UILayerController<OverlayView>
    {
        /// <summary>
        /// Subscribed on injection, since Awake of an added component runs before it.
        /// </summary>
        [Inject]
        private void ListenToSignals()
        {
            openOverlaySignal.Listen(OnOpenOverlay);
            closeOverlaySignal.Listen(OnCloseOverlay);
            closeAllOverlaysSignal.Listen(OnCloseAllOverlays);
        }

        /// <summary>
        /// An overlay that is already open stays as it is, so opening it from several popups does
        /// not enable it twice.
        /// </summary>
        private void OnOpenOverlay(OpenOverlaySignal.Parameter parameter)
        {
            var overlayName = parameter.OverlayNameEnum.ToString();
            var overlayView = viewList.Find(view => view.ViewName == overlayName);

            if (overlayView == null)
            {
                overlayView = LoadUIView("ui", overlayName);
                if (overlayView == null)
                {
                    // LoadUIView keeps a null entry for a prefab without an overlay; it is
                    // dropped so later passes over the list do not meet it.
                    viewList.Remove(null);
                    Debug.LogWarning("OverlayLayerController: the ui bundle holds no overlay view " + overlayName + "; it is not shown");
                    return;
                }

                EnableUiView(overlayView);
            }
            else if (!overlayView.gameObject.activeSelf)
            {
                overlayView.gameObject.SetActive(true);
                EnableUiView(overlayView);
            }
        }

        /// <summary>
        /// Closes the named overlay whether or not it is marked CloseExplicit. An overlay never
        /// loaded is not loaded for this.
        /// </summary>
        private void OnCloseOverlay(CloseOverlaySignal.Parameter parameter)
        {
            var overlayName = parameter.OverlayNameEnum.ToString();
            var overlayView = viewList.Find(view => view.ViewName == overlayName);

            if (overlayView != null && overlayView.gameObject.activeSelf)
            {
                overlayView.gameObject.SetActive(false);
            }
        }

        private void OnCloseAllOverlays()
        {
            foreach (var overlayView in viewList)
            {
                if (!overlayView.CloseExplicit && overlayView.gameObject.activeSelf)
                {
                    overlayView.gameObject.SetActive(false);
                }
            }
        }
    }
}
