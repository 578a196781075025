using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Opens popups on OpenPopupSignal, stacked in opening order, and keeps UIModel.ActivePopups
    /// and ActiveFullscreenPopups. Popups close themselves through PopupView.Close; this
    /// controller hears PopupWasClosedSignal and lowers the counts.
    /// </summary>
    public class PopupLayerController : UILayerController<PopupView>
    {
        [Inject]
        private PopupWasOpenedSignal popupWasOpenedSignal;

        [Inject]
        private PopupWasClosedSignal popupWasClosedSignal;

        [Inject]
        private TapOnPopupBackgroundSignal tapOnPopupBackgroundSignal;

        [Inject]
        private PhoneBackButtonPressedSignal phoneBackButtonPressedSignal;

        /// <summary>
        /// The open popups, the last one on top.
        /// </summary>
        private readonly List<PopupView> openPopups = new List<PopupView>();

        /// <summary>
        /// Subscribed on injection, since Awake of an added component runs before it. Listening
        /// this early also puts the count update ahead of other PopupWasClosedSignal listeners.
        /// </summary>
        [Inject]
        private void ListenToSignals()
        {
            openPopupSignal.Listen(OnOpenPopup);
            closeAllPopupsSignal.Listen(OnCloseAllPopups);
            popupWasClosedSignal.Listen(OnPopupWasClosed);
            tapOnPopupBackgroundSignal.Listen(OnTapOnPopupBackground);
            phoneBackButtonPressedSignal.Listen(OnPhoneBackButtonPressed);
        }

        private void OnOpenPopup(OpenPopupSignal.Parameter parameter)
        {
            var popupName = parameter.PopupNameEnum.ToString();
            var popupView = viewList.Find(view => view.ViewName == popupName);

            if (popupView == null)
            {
                popupView = LoadUIView("ui", popupName);
                if (popupView == null)
                {
                    // LoadUIView keeps a null entry for a prefab without a popup; it is dropped so
                    // later passes over the list do not meet it.
                    viewList.Remove(null);
                    Debug.LogWarning("PopupLayerController: the ui bundle holds no popup view " + popupName + "; it is not shown");
                    return;
                }
            }
            else if (openPopups.Contains(popupView))
            {
                // A popup opened again while shown is closed first, without its own Close actions,
                // so its listeners are removed before SetProperties adds them again and the counts
                // stay paired.
                popupView.gameObject.SetActive(false);
                popupWasClosedSignal.Fire(new PopupWasClosedSignal.Parameter(popupView.ViewName, popupView.IsFullscreenPopup));
            }

            // Switched on before SetProperties: a closed popup is inactive, and the views find
            // their children through GetComponentInChildren, which sees active objects only.
            popupView.gameObject.SetActive(true);
            popupView.SetProperties(parameter.PopupProperties);
            // The last sibling is drawn on top, so a popup opened over another is seen.
            popupView.transform.SetAsLastSibling();
            EnableUiView(popupView);

            openPopups.Add(popupView);
            uiModel.ActivePopups++;
            if (popupView.IsFullscreenPopup)
            {
                uiModel.ActiveFullscreenPopups++;
            }

            if (popupView.ActivePanels.Count > 0)
            {
                openPanelsSignal.Fire(popupView.ActivePanels);
            }

            popupWasOpenedSignal.Fire(new PopupWasOpenedSignal.Parameter(parameter.PopupNameEnum, popupView.IsFullscreenPopup));
        }

        /// <summary>
        /// Closes from the top down, each popup through its own Close, as its close button would.
        /// </summary>
        private void OnCloseAllPopups()
        {
            var popupsToClose = openPopups.ToArray();

            for (int i = popupsToClose.Length - 1; i >= 0; i--)
            {
                popupsToClose[i].Close();
            }
        }

        /// <summary>
        /// Popups not opened here are ignored. Closing a popup also closes the overlays it may have
        /// opened, such as the currency overlay, and gives the screen its panels back if the popup
        /// had its own.
        /// </summary>
        private void OnPopupWasClosed(PopupWasClosedSignal.Parameter parameter)
        {
            var popupView = openPopups.Find(view => view.ViewName == parameter.ViewName);

            if (popupView == null)
            {
                return;
            }

            openPopups.Remove(popupView);
            uiModel.ActivePopups--;
            if (parameter.IsFullscreenPopup)
            {
                uiModel.ActiveFullscreenPopups--;
            }

            closeAllOverlaysSignal.Fire();

            if (popupView.ActivePanels.Count > 0)
            {
                openPanelsSignal.Fire(uiModel.ActiveScreen.ActivePanels);
            }
        }

        /// <summary>
        /// The payload names the popup whose background was tapped.
        /// </summary>
        private void OnTapOnPopupBackground(string popupName)
        {
            var popupView = openPopups.Find(view => view.ViewName == popupName);

            if (popupView != null && popupView.CloseOnTapOnBackground)
            {
                popupView.Close();
            }
        }

        /// <summary>
        /// The back key closes the top popup, unless it must be answered. MapScreenView hears the
        /// same key and asks to quit only while no popup is open, so the popup is taken now and
        /// closed on the next frame: the map still sees it open and does not ask as well.
        /// </summary>
        private void OnPhoneBackButtonPressed()
        {
            if (openPopups.Count > 0)
            {
                var topPopup = openPopups[openPopups.Count - 1];

                if (topPopup.CloseOnTapOnBackground)
                {
                    InvokeNextFrame(() =>
                    {
                        if (openPopups.Contains(topPopup))
                        {
                            topPopup.Close();
                        }
                    });
                }
            }
        }
    }
}
