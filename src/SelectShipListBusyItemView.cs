/*
 * Shows one ship that is away fishing, with its level, the spot it fishes and a progress bar.
 * While the fishground is fishing, the view refreshes once a second from its timer and offers a
 * paid skip. Once the reward can be collected, it shows the collect button and stops refreshing.
 * The buttons only fire signals carrying the fishground, and DisableView stops the refresh.
 */
using System;
using TMPro;
using UnityEngine.UI;
using Zenject;

namespace Briletec {
	public class SelectShipListBusyItemView : UIView {
		public Image ShipIcon;

		public TextMeshProUGUI LevelText;
		public TextMeshProUGUI LocationText;

		public Button CollectButton;
		public CostLabelButton SkipCostLabelButton;

		public Slider ProgressBar;
		public TextMeshProUGUI ProgressBarText;

		[Inject]
		FishgroundSkipFishingSignal fishgroundSkipFishingSignal;

		[Inject]
		FishgroundCollectShipSignal fishgroundCollectShipSignal;

		[Inject]
		ShipService shipService;

		[Inject]
		TimerService timerService;

		[Inject]
		SpotService spotService;

		private FishgroundVO fishgroundVO;

		private void Awake() {
			CollectButton.onClick.AddListener(OnCollect);
			SkipCostLabelButton.onClick.AddListener(OnSkip);
		}

		protected override void DisableView() {
			StopUpdateEverySecond();
		}

		public void SetProperties(ShipVO shipVO) {

			fishgroundVO = shipService.GetFishgroundForShip(shipVO);

			LevelText.text = L10N.GetTextId("Common_Level", shipVO.Level.CurrentLevel);
			LocationText.text = L10N.GetTextId("SelectShipPopup_FishingStatus", stringFactory.GetSpotName(fishgroundVO.ParentSpotId));


			// The bar's maximum is the full collect time in seconds.
			ProgressBar.maxValue = fishgroundVO.CollectTimeInSeconds;
			UpdateProgress();

			// Only a fishing fishground needs ticking, and other states are drawn once.
			if (fishgroundVO.FishgroundState == FishgroundStateEnum.FISHING) {
				StartUpdateEverySecond();
			}
		}

		private void UpdateProgress() {
			switch (fishgroundVO.FishgroundState) {
				case FishgroundStateEnum.FISHING:

					TimerVO timerVO = timerService.GetTimer(fishgroundVO.TimerId);
					// Without a timer, nothing is updated on this tick.
					if (timerVO != null) {

						ProgressBarText.text = timerVO.GetTimeLeftStringFull();
						TimeSpan timeLeftTimeSpan = timerVO.GetTimeLeft();
						// Elapsed time is the collect time minus the time left, e.g. 3600 s with
						// 900 s left gives 2700.
						ProgressBar.value = fishgroundVO.CollectTimeInSeconds - (float)timeLeftTimeSpan.TotalSeconds;

						SkipCostLabelButton.gameObject.SetActive(true);
						CollectButton.gameObject.SetActive(false);
						// The skip price is recomputed on every tick from the minutes left.
						SkipCostLabelButton.SetCost(spotService.GetSkipHcCostFishground((float)timeLeftTimeSpan.TotalMinutes), CurrencyType.HC, L10N.GetTextId("Common_SkipFishgroundFishing"), null);
					}

					break;
				case FishgroundStateEnum.COLLECT_REWARD:

					ProgressBarText.text = L10N.GetTextId("Common_Complete");
					ProgressBar.value = ProgressBar.maxValue;
                    SkipCostLabelButton.gameObject.SetActive(false);
					CollectButton.gameObject.SetActive(true);
					// Stops the ticking once the reward can be collected.
					StopUpdateEverySecond();

					break;
			}
		}

		protected override void OnUpdateEverySecond() {
			UpdateProgress();
		}

		private void OnCollect() {
			fishgroundCollectShipSignal.Fire(fishgroundVO);
		}

		private void OnSkip() {
			fishgroundSkipFishingSignal.Fire(fishgroundVO);
		}
	}
}
