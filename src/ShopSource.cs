/*
 * Where a shop visit was opened from; NO_TARGET is 0.
 */
namespace Briletec {
	public enum ShopSource {
		NO_TARGET,
		MAIN_NAVIGATION,
		WIDGET_MAIN,
		WIDGET_HC,
		WIDGET_SC,
		OUT_OF_HC,
		OUT_OF_SC,
		MORE_BAIT,
		MORE_BAIT_SELECTION,
		MORE_EQUIPMENT_PARTS,
		OFFER_PANEL,
		PRIME_TIME
	}
}
