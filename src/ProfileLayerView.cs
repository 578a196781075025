/*
 * Fills the profile tab with level, XP progress, player name and a details widget that gets the
 * fish collection plus a catch success-rate statistic. SetProperties draws everything and
 * subscribes to display-name updates so a rename refreshes the name, and DisableView removes that
 * subscription.
 */
using UnityEngine.UI;
using TMPro;
using PlayFab.ClientModels;
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using Zenject;

namespace Briletec {

	public class ProfileLayerView : UIView {
		public Button EditNameButton;
		public Button CheatsButton;
		public Slider XpProgressBar;

		public TextMeshProUGUI XpText;
		public TextMeshProUGUI LevelText;
		public TextMeshProUGUI PlayerNameText;

		public ProfileDetailsWidget ProfileDetailsWidget;

		[Inject]
		PlayFabService playFabService;
		[Inject]
		SaveGameModel saveGameModel;
		[Inject]
		PlayerService playerService;
		[Inject]
		FishService fishService;

		private void Awake() {
			EditNameButton.onClick.AddListener(OnEditNameButton);
			// The cheats button is hidden every time this view wakes.
			CheatsButton.gameObject.SetActive(false);
		}

		public void SetProperties() {
			RefreshView();
			RefreshPlayerName();

			// Editing the name needs a logged-in PlayFab session, and the click handler checks
			// this again.
			EditNameButton.gameObject.SetActive(playFabService.IsLoggedIn);

			playFabService.UpdateDisplayNameResult += OnUpdateDisplayNameResult;
		}

		protected override void DisableView() {
			playFabService.UpdateDisplayNameResult -= OnUpdateDisplayNameResult;
		}

		private void OnUpdateDisplayNameResult(PlayFabErrorCode code, string displayName) {
			// The name is redrawn whatever the result code, and it is read back from the save
			// game, not from the displayName argument.
			RefreshPlayerName();
		}

		private void RefreshPlayerName() {
			PlayerNameText.text = playFabService.GetPlayerName(saveGameModel.ActiveSaveGame.DisplayName);
		}
		
		private void RefreshView() {
			LevelText.text = L10N.GetTextId("Common_Level", playerService.PlayerLevel);
			XpText.text = playerService.Xp.ToString();
			// The bar spans the current level's XP band, e.g. 100 to 250 with 160 XP fills 60 of
			// 150.
			XpProgressBar.minValue = playerService.XpForThisLevel;
			XpProgressBar.maxValue = playerService.XpForNextLevel;
			XpProgressBar.value = playerService.Xp;
			
			var fishCollection = fishService.FishCollection.Values.ToList();

			// A single statistic, named after the success-rate leaderboard id, that holds the
			// player's catch success rate.
			var statistics = new List<StatisticValue> { new StatisticValue {
					StatisticName = LeaderboardId.SuccessRate.ToString(), Value = playerService.GetCatchSuccessRate()}
				};

			ProfileDetailsWidget.SetProperties(fishCollection, statistics);
		}
		
		private void OnEditNameButton() {
			if (!playFabService.IsLoggedIn) {
				return;
			}

			openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.ChangeNamePopup));
		}
	}
}
