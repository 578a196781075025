/*
 * Shows the result of a failed catch and lets the player either continue or pay hard currency to
 * retry. SetProperties stops the music, plays the lose sound, listens for grants, shows the fish
 * darkened and fading, and sets up the buttons based on whether the gameplay model allows a retry.
 * Retry fires the purchase signal for the retry product fetched in Awake. Only grants for that
 * product are handled: success closes the popup and fires the catch signal with its last flag
 * true, and failure refreshes the buttons. Continue closes the popup and fires the same signal
 * with that flag false, and both paths report the choice to tracking.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Zenject;

namespace Briletec
{
	public class CatchFailedPopupProperties : IPopupProperties
	{
		public FishLevelItem FishLevelItem;
		public CatchFightResult CatchFightResult;

		public CatchFailedPopupProperties(FishLevelItem fishLevelItem, CatchFightResult catchFightResult)
		{
			FishLevelItem = fishLevelItem;
			CatchFightResult = catchFightResult;
		}
	}

	public class CatchFailedPopupView : PopupView
	{
		public Image FishNameBachgroundImage;
		public TextMeshProUGUI FishNameText;
		public TextMeshProUGUI ReasonText;
		public Image RarityStarsImage;
		public Image FishImage;

		public Button ContinueButton;
		public Button NoRetryButton;
		public CostLabelButton RetryCostLabelButton;

		[Inject]
		private ProductService productService;

		[Inject]
		private BuyProductSignal buyProductSignal;

		[Inject]
		private CatchFishSignal catchFishSignal;

		[Inject]
		private GameplayModel gameplayModel;

		[Inject]
		private ProductGrantedSignal productGrantedSignal;

		[Inject]
		private TrackingService trackingService;

		private CatchFailedPopupProperties popupProperties; 

		private ProductDefinition productRetryCatch;

		private void Awake()
		{
			// Tapping the background does not dismiss this popup, so the player has to pick one of
			// its buttons.
			CloseOnTapOnBackground = false;
			viewName = PopupNameEnum.CatchFailedPopup.ToString();

			productRetryCatch = productService.GetProductDefinitionById(ProductIds.LOCAL_PACKACGE_HC_RETRY_CATCH);

			ContinueButton.onClick.AddListener(OnContinueButton);
			NoRetryButton.onClick.AddListener(OnContinueButton);
			RetryCostLabelButton.onClick.AddListener(OnRetryButton);
		}

		public override void SetProperties(IPopupProperties properties)
		{
			soundService.StopAllMusic();
			soundService.PlaySfx(SoundId.GP_Lose);

			productGrantedSignal.Listen(OnProductGranted);

			popupProperties = (CatchFailedPopupProperties)properties;
			var fishVO = popupProperties.FishLevelItem.FishVO;

			ReasonText.text = L10N.GetTextId("CatchFightResult_" + popupProperties.CatchFightResult);

			FishNameText.text = stringFactory.GetItemName(fishVO, false);
			FishNameText.color = RarityColor.GetTextColorDark(fishVO.Rarity);
			FishNameBachgroundImage.color = RarityColor.GetBackgroundColor(fishVO.Rarity);

			FishImage.sprite = iconFactory.CreateItemIcon(fishVO);
			// The black tint draws the fish as a silhouette; the fade to half alpha starts after
			// half a second and lasts one second.
			FishImage.color = Color.black;
			FishImage.DOFade(.5f, 1f).SetDelay(.5f);

			RarityStarsImage.sprite = iconFactory.CreateRarityStarsRound(fishVO.Rarity);

			UpdateButtons();

			if (gameplayModel.CanRetryThisCatch())
			{
				openOverlaySignal.Fire(new OpenOverlaySignal.Parameter(OverlayNameEnum.CurrencyOverlay));
			}
		}

		protected override void DisableView()
		{
			productGrantedSignal.Unlisten(OnProductGranted);
		}

		private void UpdateButtons()
		{
			// Continue shows only when no retry is possible; otherwise the no-retry and retry
			// buttons take its place.
			ContinueButton.gameObject.SetActive(!gameplayModel.CanRetryThisCatch());
			NoRetryButton.gameObject.SetActive(gameplayModel.CanRetryThisCatch());
			RetryCostLabelButton.gameObject.SetActive(gameplayModel.CanRetryThisCatch());

			RetryCostLabelButton.SetCost(
				BalancingValues.RETRY_CATCH_COST_HC, 
				CurrencyType.HC, 
				L10N.GetTextId("CatchFailedPopup_Button_Retry"));

			// The retry button stays visible but cannot be pressed while the retry product is
			// unavailable.
			RetryCostLabelButton.interactable = productService.IsProductAvailable(productRetryCatch);
		}

		private void OnProductGranted(ProductGrantedSignal.Parameter parameter)
		{
			if (parameter.ProductDefinition.ProductId == productRetryCatch.ProductId)
			{
				if (parameter.Success)
				{
					soundService.PlaySfx(SoundId.UI_Purchase);
					Close();

					catchFishSignal.Fire(new CatchFishSignal.Parameter(popupProperties.FishLevelItem, false, true));
					trackingService.TrackRetryFish(true);
				}
				else
				{
					// A failed purchase leaves the popup open and checks availability again.
					UpdateButtons();
				}
			}
		}

		private void OnContinueButton()
		{
			Close();

			catchFishSignal.Fire(new CatchFishSignal.Parameter(popupProperties.FishLevelItem, false, false));
			trackingService.TrackRetryFish(false);
		}

		private void OnRetryButton()
		{
			buyProductSignal.Fire(productRetryCatch);
		}
	}
}
