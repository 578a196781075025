/*
 * Asks whether the player wants to give feedback. Both answers are tracked and close the popup,
 * and yes then also opens the survey through SocialService. Background taps are turned off.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
  public class FeedbackPopupView : PopupView
  {
    public Button YesButton;
    public Button NoButton;

    [Inject]
    private TrackingService trackingService;
    [Inject]
    private SocialService socialService;

    void Awake()
    {
      viewName = PopupNameEnum.FeedbackPopup.ToString();

      CloseOnTapOnBackground = false;

      YesButton.onClick.AddListener(OnFeedbackButton);
      NoButton.onClick.AddListener(OnNoButton);
    }

    private void OnFeedbackButton()
    {
      trackingService.TrackRatingFeedback(true);

      Close();

      socialService.OpenSurvey();
    }

    private void OnNoButton()
    {
      trackingService.TrackRatingFeedback(false);
      Close();
    }
  }
}
