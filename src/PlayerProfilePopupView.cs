/*
 * Tabbed player profile popup with achievements, profile and ranking layers. SetProperties writes
 * the achievements counter, selects the starting tab, enables tab navigation and starts listening
 * for the back button, and DisableView undoes the last two. A tab press hides every layer, then
 * shows and fills the chosen one and sets the shared dialog header.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;
using Zenject;

namespace Briletec {
	public class PlayerProfilePopupView : PopupView {

		public TabNavigation TabNavigation;

		public Button AchievementsButton;
		public Button ProfileButton;
		public Button RankingButton;

		public TextMeshProUGUI AchievementsButtonText;

		public AchievementsLayerView AchievementsLayer;
		public ProfileLayerView ProfileLayer;
		public RankingLayerView RankingLayer;

		[Inject]
		BackButtonSignal backButtonSignal;
		[Inject]
		AchievementService achievementService;
		[Inject]
		TrackingService trackingService;
		
		private PlayerProfilePopupProperties popupProperties;

		private void Awake() {
			viewName = PopupNameEnum.PlayerProfilePopup.ToString();
			// Tab presses arrive through this event, so a layer is filled only when its tab is
			// chosen.
			TabNavigation.Init(true);
			TabNavigation.TabButtonPressed += OnTabButtonPressed;
		}

		private void OnTabButtonPressed(Button button) {
			if (button == AchievementsButton) {
				ShowAchievementsLayer();
			}

			if (button == ProfileButton) {
				ShowProfileLayer();
			} else if (button == RankingButton) {
				ShowRankingLayer();
			}
		}
		
		public override void SetProperties(IPopupProperties properties) {
			popupProperties = (PlayerProfilePopupProperties)properties;

			// Passes the completed and total counts, the same pair the achievements layer shows.
			AchievementsButtonText.text = L10N.GetTextId("Common_CounterWithMax",
				achievementService.CompletedAchievementCount, achievementService.TotalAchievementCount);

			// Picks the starting tab button from the properties.
			if (popupProperties.StartScreen == PlayerProfilePopupProperties.StartScreenEnum.Profile) {
				TabNavigation.SelectTabButton(ProfileButton);
			} else if (popupProperties.StartScreen == PlayerProfilePopupProperties.StartScreenEnum.Ranking) {
				TabNavigation.SelectTabButton(RankingButton);
			} else if (popupProperties.StartScreen == PlayerProfilePopupProperties.StartScreenEnum.Achivements) {
				TabNavigation.SelectTabButton(AchievementsButton);
			}
			
			TabNavigation.Enable();

			// Paired with the Unlisten in DisableView so the handler is dropped when the popup is
			// disabled.
			backButtonSignal.Listen(OnBackButton);
		}

		protected override void DisableView() {
			TabNavigation.Disable();
			backButtonSignal.Unlisten(OnBackButton);
		}
		
		/// <summary>
		/// Each Show method calls this first, so exactly one layer stays active.
		/// </summary>
		private void HideAllLayer() {
			AchievementsLayer.gameObject.SetActive(false);
			ProfileLayer.gameObject.SetActive(false);
			RankingLayer.gameObject.SetActive(false);
		}

		private void ShowAchievementsLayer() {
			HideAllLayer();
			AchievementsLayer.gameObject.SetActive(true);
			AchievementsLayer.SetProperties();

			uiModel.FullscreenDialogHeader = L10N.GetTextId("PlayerProfilePopup_Header_Achievements");
		}
		
		private void ShowProfileLayer() {
			HideAllLayer();
			ProfileLayer.gameObject.SetActive(true);
			ProfileLayer.SetProperties();

			uiModel.FullscreenDialogHeader = L10N.GetTextId("PlayerProfilePopup_Header_Profile");
		}

		private void ShowRankingLayer() {
			HideAllLayer();
			RankingLayer.gameObject.SetActive(true);
			RankingLayer.SetProperties();

			uiModel.FullscreenDialogHeader = L10N.GetTextId("PlayerProfilePopup_Header_Ranking");

			// Only the ranking tab is reported to tracking.
			trackingService.TrackOpenScreen("PlayerProfilePopup_Ranking");
		}
		
		private void OnBackButton() {
			// Back leaves the popup by opening whatever home screen the UI model holds.
			openScreenSignal.Fire(new OpenScreenSignal.Parameter(uiModel.CurrentHomeScreen)); 
		}
	}
}
