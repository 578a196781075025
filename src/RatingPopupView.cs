/*
 * Asks the player a yes/no rating question, tracks the answer, closes, and then opens the store
 * popup for yes or the feedback popup for no.
 */
using UnityEngine.UI;
using Zenject;

namespace Briletec {
	public class RatingPopupView : PopupView {
		public Button YesButton;
		public Button NoButton;
		
		[Inject]
		TrackingService trackingService;
		[Inject]
		SocialService socialService;

		private void Awake() {
			viewName = PopupNameEnum.RatingPopup.ToString();
			// Tapping the background does not dismiss it, so the popup ends only through one of
			// the two buttons.
			CloseOnTapOnBackground = false;

			YesButton.onClick.AddListener(OnYesButton);
			NoButton.onClick.AddListener(OnNoButton);
		}

		private void OnYesButton() {
			trackingService.TrackRatingLike(true);
			Close();
			openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.GoToStorePopup));
		}

		private void OnNoButton() {
			trackingService.TrackRatingLike(false);
			Close();
			openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.FeedbackPopup));
		}
	}
}
