/*
 * Subjects an in-game notice can concern: upgrades, market, free shop offer, quests, achievements.
 */
namespace Briletec {
	public enum InGameNotificationType {
		FISH_UPGRADE,
		EQUIPMENT_UPGRADE,
		SHIP_UPGRADE,
		MARKET_UPDATED,
		SHOP_FREE_OFFER,
		QUEST_UPDATED,
		TIMED_QUESTS_UPDATED,
		ACHIEVEMENTS_UPDATED
	}
}
