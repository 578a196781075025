/*
 * Goal kinds for timed quests. Each member carries both an explicit integer, running from 0 to 19
 * with no gaps, and an XmlEnum name equal to the member name, so the numeric form and the XML text
 * form stay fixed no matter how the declarations are ordered.
 */
using System.Xml.Serialization;

namespace Briletec {
    /**
     * enum order and explicit classifiers are required, json has to stay backwards compatible
     */
	public enum TimedQuestTypeEnum {
		/// <summary>
		/// New kinds belong after COLLECT_XP with the next free number, 20; reusing a number would
		/// make existing data decode as a different goal.
		/// </summary>
		[XmlEnum("FISH_COUNT")]
		FISH_COUNT = 0,
		[XmlEnum("FISH_COUNT_RARITY")]
		FISH_COUNT_RARITY = 1,
		[XmlEnum("FISH_COUNT_SIZE")]
		FISH_COUNT_SIZE = 2,
		[XmlEnum("FISH_COUNT_ID")]
		FISH_COUNT_ID = 3,
		[XmlEnum("SC_COUNT")]
		SC_COUNT = 4,
		[XmlEnum("PERFECT_CAST")]
		PERFECT_CAST = 5,
		[XmlEnum("PERFECT_RUN")]
		PERFECT_RUN = 6,
		[XmlEnum("USE_BAIT")]
		USE_BAIT = 7,
		[XmlEnum("USE_BOOSTER")]
		USE_BOOSTER = 8,
		[XmlEnum("RESEARCH_FISH")]
		RESEARCH_FISH = 9,
		[XmlEnum("UPGRADE_EQUIPMENT")]
		UPGRADE_EQUIPMENT = 10,
		[XmlEnum("SEND_SHIP")]
		SEND_SHIP = 11,
		[XmlEnum("SHIP_CATCH_FISH")]
		SHIP_CATCH_FISH = 12,
		[XmlEnum("SHIP_CATCH_EQUIPMENT")]
		SHIP_CATCH_EQUIPMENT = 13,
		[XmlEnum("COMPLETE_DAILY_CHALLENGE")]
		COMPLETE_DAILY_CHALLENGE = 14,
		[XmlEnum("COMPLETE_DAILY_QUEST")]
		COMPLETE_DAILY_QUEST = 15,
		[XmlEnum("CATCH_BOSSFISH")]
		CATCH_BOSSFISH = 16,
		[XmlEnum("COMPLETE_SPOT_QUEST")]
		COMPLETE_SPOT_QUEST = 17,
		[XmlEnum("CATCH_RECORD")]
		CATCH_RECORD = 18,
		[XmlEnum("COLLECT_XP")]
		COLLECT_XP = 19,
	}
}
