/*
 * Identifiers for the popups the UI can name, including the startup and panel popups an
 * ISpecialEventVO exposes. None sits at 0, so an unset PopupNameEnum field reads as no popup.
 * Values are implicit, so inserting or reordering members changes the integer of every popup after
 * that point; for example SpotDetailsPopup is 1 and EventPrimeTimePopup is 43.
 */
namespace Briletec {
	public enum PopupNameEnum {
		None,

		SpotDetailsPopup,
		AlertPopup,
		LevelEndPopup,
		CatchPopup,
		CatchSuccessfulPopup,
		CatchFailedPopup,
		FishInfoPopup,
		BuyBoosterPopup,
		RefillEnergyPopup,
		ShopPopup,
		OutOfCurrencyPopup,
		PaymentSuccessPopup,
		OpenBoxPopup,
		LevelUpPopup,
		PlayerProfilePopup,
		SpotStartMinigamePopup,
		ConsumablesInfoPopup,
		CatchOfTheDayCompletePopup,
		SelectShipPopup,
		CollectShipRewardPopup,
		PauseSpotPopup,
		LevelSummaryPopup,
		CatchModePopup,
		QuestCompletePopup,
		EquipmentHelpPopup,
		SkipFishgroundPopup,
		BuyShopChestPopup,
		BuyShopCurrencyPopup,
		UnlockShipPopup,
		UnlockFishgroundPopup,
		OtherPlayerPopup,
		AlertQuestionPopup,
		EquipmentPartInfoPopup,
		EquipmentTypeInfoPopup,
		SettingsPopup,
		UnlockSpotPopup,
		FeedbackPopup,
		RatingPopup,
		GoToStorePopup,
		ChangeLanguagePopup,
		ChangeNamePopup,
		ChangeNameAskPopup,
		CreditsPopup,
		EventPrimeTimePopup,
	}
}
