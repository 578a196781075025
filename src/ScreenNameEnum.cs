/*
 * Screen identifiers, with None at 0 meaning no screen.
 */
namespace Briletec {
	public enum ScreenNameEnum {
		None,
		MapScreen,
		TackleBoxScreen,
		AquariumScreen,
		GameplayScreen,
		CheatsScreen,
		ShipyardScreen,
		ShopScreen,
		TimedQuestScreen,
		TackleBoxConsumablesScreen,
		PopupScreen
	}
}
