/*
 * Pause popup for a spot. Continue only closes it, while retry and back-to-map both close it and
 * fire the give-up signal, with true for retry and false for returning to the map.
 */
using UnityEngine.UI;
using Zenject;

namespace Briletec {
	public class PauseSpotPopupView : PopupView {
		public Button RetrySpotButton;
		public Button BackToMapButton;
		public Button ContinueButton;

		[Inject]
		GiveUpSpotSignal giveUpSpotSignal;

		private void Awake() {
			viewName = PopupNameEnum.PauseSpotPopup.ToString();
			RetrySpotButton.onClick.AddListener(OnRetrySpot);
			BackToMapButton.onClick.AddListener(OnBackToMap);
			ContinueButton.onClick.AddListener(Close);
		}

		private void OnRetrySpot() {
			Close();
			giveUpSpotSignal.Fire(new GiveUpSpotSignal.Parameter(true));
		}

		private void OnBackToMap() {
			Close();
			giveUpSpotSignal.Fire(new GiveUpSpotSignal.Parameter(false));
		}
	}
}
