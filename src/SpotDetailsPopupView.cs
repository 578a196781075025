/*
 * Popup showing a spot's quests, fish list and ranking on three tabs, with the boss fish layer
 * shown beside the quest and fish tabs. SetProperties takes the spot and a fullscreen flag, fills
 * counters and artwork, lays out the panels for that mode, then enables the tabs and selects the
 * quest tab. Tab presses route through OnTabButtonPressed to the Show methods, each of which hides
 * every layer and reveals its own. The back-button listener added in SetProperties is removed in
 * DisableView, and the fullscreen flag decides what back does.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Briletec;
using Zenject;
using TMPro;

namespace Briletec
{
	public class SpotDetailsPopupProperties : IPopupProperties
	{
		public readonly SpotVO SpotVO;
		public readonly bool IsFullscreen;
		
		/// <summary>
		/// The isSpotRunning argument becomes IsFullscreen, which picks the layout, the panels and
		/// the back behaviour.
		/// </summary>
		public SpotDetailsPopupProperties(SpotVO spotVO, bool isSpotRunning)
		{
			SpotVO = spotVO;
			IsFullscreen = isSpotRunning;
		}
	}

	public class SpotDetailsPopupView : PopupView
	{
		public Image Island1;
		public Image Island2;
		
		public TabNavigation TabNavigation;
		public Button FishListButton;
		public Button QuestButton;
		public Button RankingButton;
		public TextMeshProUGUI QuestListButtonText;
		public TextMeshProUGUI FishListButtonText;
		public SpotQuestNotificationBadgeWidget SpotQuestNotificationBadgeWidget;

		public SpotQuestListView SpotQuestListView;
		public SpotFishListView SpotFishListView;
		public SpotRankingLayerView SpotRankingLayerView;
		public BossfishLayerView BossFishLayer;
		public Button GoFishingButton;

		[Inject]
		private BackButtonSignal backButtonSignal;
		[Inject]
		private GoToSpotSignal goToSpotSignal;
		[Inject]
		private QuestService questService;

		private SpotDetailsPopupProperties popupProperties;

		void Awake()
		{
			viewName = PopupNameEnum.SpotDetailsPopup.ToString();
			TabNavigation.Init (true);
			TabNavigation.TabButtonPressed += OnTabButtonPressed;
			GoFishingButton.onClick.AddListener (OnGoToSpotButton);
		}

		/// <summary>
		/// Buttons other than the three tab buttons are ignored.
		/// </summary>
		private void OnTabButtonPressed (Button button)
		{
			if (button == FishListButton) {
				ShowFishList ();
			}
			else if (button == QuestButton) {
				ShowQuestList ();
			}
			else if (button == RankingButton) {
				ShowSpotRanking ();
			}
		}
		
		public override void SetProperties (IPopupProperties properties)
		{
			popupProperties = (SpotDetailsPopupProperties)properties;
			SpotVO activeSpotVO = popupProperties.SpotVO;
			
			SpotQuestNotificationBadgeWidget.SpotId = activeSpotVO.Definition.Id;
			Island1.sprite = iconFactory.CreateGenericIcon ("Illustration_island_" + activeSpotVO.Definition.EnvironmentCategory);
			Island2.sprite = iconFactory.CreateGenericIcon ("Illustration_island_" + activeSpotVO.Definition.EnvironmentCategory);
			
			QuestListVO questListVO = questService.GetQuestListForSpot (activeSpotVO);
			// The quest tab shows completed against total quests, and the fish tab shows distinct
			// fish caught against distinct fish in the spot.
			QuestListButtonText.text = L10N.GetTextId("Common_CounterWithMax", questListVO.GetCompletedQuestCount(), questListVO.GetTotalQuestCount());
			FishListButtonText.text = L10N.GetTextId("Common_CounterWithMax", activeSpotVO.DifferentFishCaught, activeSpotVO.DifferentFishInSpot);

			ActivePanels.Clear();
			GoFishingButton.gameObject.SetActive(!popupProperties.IsFullscreen);
			RectTransform questListRect = SpotQuestListView.GetComponent<RectTransform> ();
			RectTransform fishInSpotRect = SpotFishListView.GetComponent<RectTransform> ();
			RectTransform spotRankingLayerRect = SpotRankingLayerView.GetComponent<RectTransform> ();
			// Fullscreen uses the back-bar panel and lets the three layers reach the bottom edge
			// (offsetMin.y 0). Otherwise the bottom bar panel is shown and the layers keep 150
			// units free at the bottom. Only y changes; x is kept.
			if (popupProperties.IsFullscreen) {
				ActivePanels.Add (PanelNameEnum.BottomBarBackPanel);
				questListRect.offsetMin = new Vector2 (questListRect.offsetMin.x, 0);
				fishInSpotRect.offsetMin = new Vector2 (fishInSpotRect.offsetMin.x, 0);
				spotRankingLayerRect.offsetMin = new Vector2 (spotRankingLayerRect.offsetMin.x, 0);
			}
			else {
				ActivePanels.Add (PanelNameEnum.BottomBarPanel);
				questListRect.offsetMin = new Vector2 (questListRect.offsetMin.x, 150);
				fishInSpotRect.offsetMin = new Vector2 (fishInSpotRect.offsetMin.x, 150);
				spotRankingLayerRect.offsetMin = new Vector2 (spotRankingLayerRect.offsetMin.x, 150);
			}

			BossFishLayer.SetProperties (activeSpotVO);

			TabNavigation.Enable ();
			// Quests are the tab selected each time the popup is set up.
			TabNavigation.SelectTabButton (QuestButton);

			// Add back action
			backButtonSignal.Listen (OnBackButton);
		}
		
		protected override void DisableView ()
		{
			TabNavigation.Disable();
			backButtonSignal.Unlisten (OnBackButton);
		}

		/// <summary>
		/// Each Show method calls this first so that only its own layer stays visible.
		/// </summary>
		private void HideAllLayer ()
		{
			BossFishLayer.gameObject.SetActive (false);
			SpotQuestListView.gameObject.SetActive(false);
			SpotFishListView.gameObject.SetActive (false);
			SpotRankingLayerView.gameObject.SetActive (false);
		}
		
		
		private void ShowQuestList ()
		{
			HideAllLayer();
			SpotQuestListView.gameObject.SetActive(true);
            BossFishLayer.gameObject.SetActive(true);
            uiModel.FullscreenDialogHeader = L10N.GetTextId ("SpotDetailsPopup_Header_SpotQuests");

			QuestListVO questListVO = questService.GetQuestListForSpot (popupProperties.SpotVO);
			SpotQuestListView.SetProperties (questListVO);
		}
		
		private void ShowFishList ()
		{
			HideAllLayer();
			SpotFishListView.gameObject.SetActive(true);
            BossFishLayer.gameObject.SetActive(true);
            uiModel.FullscreenDialogHeader = L10N.GetTextId ("SpotDetailsPopup_Header_Fishlist");

			SpotFishListView.SetProperties(popupProperties.SpotVO);
		}
		
		/// <summary>
		/// Unlike the quest and fish tabs, the ranking tab leaves the boss fish layer hidden.
		/// </summary>
		private void ShowSpotRanking ()
		{
			HideAllLayer();
			SpotRankingLayerView.gameObject.SetActive(true);
			SpotRankingLayerView.SetProperties (popupProperties.SpotVO);
			uiModel.FullscreenDialogHeader = L10N.GetTextId ("SpotDetailsPopup_Header_Ranking");
		}
		
		private void OnGoToSpotButton ()
		{
			Close ();
			// The spot is entered only when the popup was not opened fullscreen; in fullscreen
			// this just closes.
			if (!popupProperties.IsFullscreen) {
				goToSpotSignal.Fire (popupProperties.SpotVO);
			}
		}
		
		/// <summary>
		/// Fullscreen closes the popup; otherwise back opens the current home screen with no
		/// parameters.
		/// </summary>
		private void OnBackButton()
		{
			if (popupProperties.IsFullscreen) {
				Close ();
			}
			else {
				openScreenSignal.Fire (new OpenScreenSignal.Parameter (uiModel.CurrentHomeScreen, null));
			}
		}
	}
}
