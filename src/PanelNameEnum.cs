/*
 * Panel identifiers grouped as menu bars, gameplay bars, then extra panels; None at 0 is the
 * default.
 */
namespace Briletec {
	public enum PanelNameEnum {
		None,

		TopBar,
		BottomBarPanel,

		GameplayTopBar,
		GameplayBottomBar,
		GameplayStartSpotTopPanel,
		GameplayStartSpotBottomPanel,

		ActivityChestPanel,
		TopBarHeaderCurrencyPanel,
		BottomBarBackPanel,

		OfferPanel,
		EventPanel
	}
}
