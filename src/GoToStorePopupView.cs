/*
 * Asks the player to rate the app in the store. Yes marks the player as having rated, tracks the
 * choice, closes the popup and opens the store rating page. No only tracks the choice and closes.
 * Background taps are turned off.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
  public class GoToStorePopupView : PopupView
  {
    public Button YesButton;
    public Button NoButton;

    [Inject]
    private TrackingService trackingService;
    [Inject]
    private SocialService socialService;
    [Inject]
    private PlayerService playerService;

    void Awake()
    {
      viewName = PopupNameEnum.GoToStorePopup.ToString();

      CloseOnTapOnBackground = false;

      YesButton.onClick.AddListener(OnYesButton);
      NoButton.onClick.AddListener(OnNoButton);
    }

    private void OnYesButton()
    {
      playerService.UserHasRated();
      trackingService.TrackRatingToStore(true);
      Close();

      socialService.OpenStoreRating();
    }

    private void OnNoButton()
    {
      trackingService.TrackRatingToStore(false);
      Close();
    }
  }
}
