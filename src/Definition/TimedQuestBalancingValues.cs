/*
 * Holds quest balancing data and maps quest types to fields of a quest definition. The readonly
 * constants give per-rarity daily challenge counts and reward currencies, and the pool lists group
 * daily quest types by theme. Each getter is a switch from a TimedQuestTypeEnum to the matching
 * field of a DailyQuestDefinition or WeeklyQuestDefinition. Daily getters cover 11 types and
 * weekly getters cover 10, sharing only FISH_COUNT, RESEARCH_FISH, UPGRADE_EQUIPMENT and
 * SEND_SHIP. A type outside a getter's switch silently gets 0, or ItemTypeEnum.CURRENCY for the
 * item-type getters, so adding a type means adding a case to all four getters of that set.
 */
using System.Collections.Generic;

namespace Briletec.Definition
{
    /// <summary>
    /// Has only static members, so it is used without an instance.
    /// </summary>
    public class TimedQuestBalancingValues
    {
        /// <summary>
        /// Static readonly values are fixed when the type initialises; each rarity here gets one
        /// daily challenge.
        /// </summary>
        public static readonly int DailyChallangeCountCommon = 1;
        public static readonly CurrencyType DailyChallangeRewardTypeCommon = CurrencyType.SC;

        public static readonly int DailyChallangeCountRare = 1;
        public static readonly CurrencyType DailyChallangeRewardTypeRare = CurrencyType.SC;

        /// <summary>
        /// Common and Rare reward CurrencyType.SC; only Epic rewards CurrencyType.HC.
        /// </summary>
        public static readonly int DailyChallangeCountEpic = 1;
        public static readonly CurrencyType DailyChallangeRewardTypeEpic = CurrencyType.HC;

        /// <summary>
        /// Together the five pools hold exactly the 11 types the daily getters handle, so every
        /// pooled type has a case in each daily switch.
        /// </summary>
        public static List<TimedQuestTypeEnum> DailyPoolCatchfish = new List<TimedQuestTypeEnum>() { TimedQuestTypeEnum.FISH_COUNT, TimedQuestTypeEnum.SC_COUNT, TimedQuestTypeEnum.PERFECT_CAST, TimedQuestTypeEnum.PERFECT_RUN };
        /// <summary>
        /// These lists are public, static and not readonly. Any code can edit their contents or
        /// replace them, and the change is seen everywhere.
        /// </summary>
        public static List<TimedQuestTypeEnum> DailyPoolConsume = new List<TimedQuestTypeEnum>() { TimedQuestTypeEnum.USE_BAIT, TimedQuestTypeEnum.USE_BOOSTER };
        public static List<TimedQuestTypeEnum> DailyPoolUpgrade = new List<TimedQuestTypeEnum>() { TimedQuestTypeEnum.RESEARCH_FISH, TimedQuestTypeEnum.UPGRADE_EQUIPMENT };
        public static List<TimedQuestTypeEnum> DailyPoolShip = new List<TimedQuestTypeEnum>() { TimedQuestTypeEnum.SEND_SHIP, TimedQuestTypeEnum.SHIP_CATCH_FISH };
        /// <summary>
        /// Same as DailyPoolShip, plus SHIP_CATCH_EQUIPMENT as its only extra type.
        /// </summary>
        public static List<TimedQuestTypeEnum> DailyPoolShipExtended = new List<TimedQuestTypeEnum>() { TimedQuestTypeEnum.SEND_SHIP, TimedQuestTypeEnum.SHIP_CATCH_FISH, TimedQuestTypeEnum.SHIP_CATCH_EQUIPMENT };

        /// <summary>
        /// Returns the definition field named after the type; for example, SEND_SHIP reads
        /// definition.SEND_SHIP.
        /// </summary>
        public static int GetDailyQuestCounter(DailyQuestDefinition definition, TimedQuestTypeEnum timedQuestTypeEnum)
        {
            switch (timedQuestTypeEnum)
            {
                // Case order follows the pool grouping: catch types, consume types, upgrade types,
                // then ship types.
                case TimedQuestTypeEnum.FISH_COUNT:
                    return definition.FISH_COUNT;
                case TimedQuestTypeEnum.SC_COUNT:
                    return definition.SC_COUNT;
                case TimedQuestTypeEnum.PERFECT_CAST:
                    return definition.PERFECT_CAST;
                case TimedQuestTypeEnum.PERFECT_RUN:
                    return definition.PERFECT_RUN;
                case TimedQuestTypeEnum.USE_BAIT:
                    return definition.USE_BAIT;
                case TimedQuestTypeEnum.USE_BOOSTER:
                    return definition.USE_BOOSTER;
                case TimedQuestTypeEnum.RESEARCH_FISH:
                    return definition.RESEARCH_FISH;
                case TimedQuestTypeEnum.UPGRADE_EQUIPMENT:
                    return definition.UPGRADE_EQUIPMENT;
                case TimedQuestTypeEnum.SEND_SHIP:
                    return definition.SEND_SHIP;
                case TimedQuestTypeEnum.SHIP_CATCH_FISH:
                    return definition.SHIP_CATCH_FISH;
                case TimedQuestTypeEnum.SHIP_CATCH_EQUIPMENT:
                    return definition.SHIP_CATCH_EQUIPMENT;
            }

            // Reached for types with no daily case, such as COLLECT_XP or CATCH_BOSSFISH. This 0
            // cannot be told apart from a field that holds 0.
            return 0;

        }

        /// <summary>
        /// Same type-to-field mapping as GetDailyQuestCounter, but reads the field with the _AMOUNT
        /// suffix; for example, USE_BAIT reads USE_BAIT_AMOUNT.
        /// </summary>
        public static int GetDailyQuestRewardAmount(DailyQuestDefinition definition, TimedQuestTypeEnum timedQuestTypeEnum)
        {
            switch (timedQuestTypeEnum)
            {
                case TimedQuestTypeEnum.FISH_COUNT:
                    return definition.FISH_COUNT_AMOUNT;
                case TimedQuestTypeEnum.SC_COUNT:
                    return definition.SC_COUNT_AMOUNT;
                case TimedQuestTypeEnum.PERFECT_CAST:
                    return definition.PERFECT_CAST_AMOUNT;
                case TimedQuestTypeEnum.PERFECT_RUN:
                    return definition.PERFECT_RUN_AMOUNT;
                case TimedQuestTypeEnum.USE_BAIT:
                    return definition.USE_BAIT_AMOUNT;
                case TimedQuestTypeEnum.USE_BOOSTER:
                    return definition.USE_BOOSTER_AMOUNT;
                case TimedQuestTypeEnum.RESEARCH_FISH:
                    return definition.RESEARCH_FISH_AMOUNT;
                case TimedQuestTypeEnum.UPGRADE_EQUIPMENT:
                    return definition.UPGRADE_EQUIPMENT_AMOUNT;
                case TimedQuestTypeEnum.SEND_SHIP:
                    return definition.SEND_SHIP_AMOUNT;
                case TimedQuestTypeEnum.SHIP_CATCH_FISH:
                    return definition.SHIP_CATCH_FISH_AMOUNT;
                case TimedQuestTypeEnum.SHIP_CATCH_EQUIPMENT:
                    return definition.SHIP_CATCH_EQUIPMENT_AMOUNT;
            }

            // Unhandled types, such as COMPLETE_DAILY_QUEST, give an amount of 0.
            return 0;
        }

        /// <summary>
        /// Reads the _ITEM_ID field for the type; the weekly counterpart uses the shorter _ID
        /// suffix.
        /// </summary>
        public static int GetDailyQuestRewardItemId(DailyQuestDefinition definition, TimedQuestTypeEnum timedQuestTypeEnum)
        {
            switch (timedQuestTypeEnum)
            {
                case TimedQuestTypeEnum.FISH_COUNT:
                    return definition.FISH_COUNT_ITEM_ID;
                case TimedQuestTypeEnum.SC_COUNT:
                    return definition.SC_COUNT_ITEM_ID;
                case TimedQuestTypeEnum.PERFECT_CAST:
                    return definition.PERFECT_CAST_ITEM_ID;
                case TimedQuestTypeEnum.PERFECT_RUN:
                    return definition.PERFECT_RUN_ITEM_ID;
                case TimedQuestTypeEnum.USE_BAIT:
                    return definition.USE_BAIT_ITEM_ID;
                case TimedQuestTypeEnum.USE_BOOSTER:
                    return definition.USE_BOOSTER_ITEM_ID;
                case TimedQuestTypeEnum.RESEARCH_FISH:
                    return definition.RESEARCH_FISH_ITEM_ID;
                case TimedQuestTypeEnum.UPGRADE_EQUIPMENT:
                    return definition.UPGRADE_EQUIPMENT_ITEM_ID;
                case TimedQuestTypeEnum.SEND_SHIP:
                    return definition.SEND_SHIP_ITEM_ID;
                case TimedQuestTypeEnum.SHIP_CATCH_FISH:
                    return definition.SHIP_CATCH_FISH_ITEM_ID;
                case TimedQuestTypeEnum.SHIP_CATCH_EQUIPMENT:
                    return definition.SHIP_CATCH_EQUIPMENT_ITEM_ID;
            }

            // 0 is the fallback here too, for any type outside the daily set.
            return 0;
        }

        /// <summary>
        /// Reads the _ITEM_TYPE field. Together with the amount and item id getters, it gives the
        /// reward amount, item id and item type of one daily quest.
        /// </summary>
        public static ItemTypeEnum GetDailyQuestRewardItemType(DailyQuestDefinition definition, TimedQuestTypeEnum timedQuestTypeEnum)
        {
            switch (timedQuestTypeEnum)
            {
                case TimedQuestTypeEnum.FISH_COUNT:
                    return definition.FISH_COUNT_ITEM_TYPE;
                case TimedQuestTypeEnum.SC_COUNT:
                    return definition.SC_COUNT_ITEM_TYPE;
                case TimedQuestTypeEnum.PERFECT_CAST:
                    return definition.PERFECT_CAST_ITEM_TYPE;
                case TimedQuestTypeEnum.PERFECT_RUN:
                    return definition.PERFECT_RUN_ITEM_TYPE;
                case TimedQuestTypeEnum.USE_BAIT:
                    return definition.USE_BAIT_ITEM_TYPE;
                case TimedQuestTypeEnum.USE_BOOSTER:
                    return definition.USE_BOOSTER_ITEM_TYPE;
                case TimedQuestTypeEnum.RESEARCH_FISH:
                    return definition.RESEARCH_FISH_ITEM_TYPE;
                case TimedQuestTypeEnum.UPGRADE_EQUIPMENT:
                    return definition.UPGRADE_EQUIPMENT_ITEM_TYPE;
                case TimedQuestTypeEnum.SEND_SHIP:
                    return definition.SEND_SHIP_ITEM_TYPE;
                case TimedQuestTypeEnum.SHIP_CATCH_FISH:
                    return definition.SHIP_CATCH_FISH_ITEM_TYPE;
                case TimedQuestTypeEnum.SHIP_CATCH_EQUIPMENT:
                    return definition.SHIP_CATCH_EQUIPMENT_ITEM_TYPE;
            }

            // Unhandled types fall back to CURRENCY, which looks the same as a field actually set
            // to CURRENCY, so a missing case goes unnoticed.
            return ItemTypeEnum.CURRENCY;
        }

        /// <summary>
        /// Weekly mapping: it drops SC_COUNT, PERFECT_CAST, PERFECT_RUN, USE_BAIT, USE_BOOSTER,
        /// SHIP_CATCH_FISH and SHIP_CATCH_EQUIPMENT. It adds COMPLETE_DAILY_CHALLENGE,
        /// COMPLETE_DAILY_QUEST, CATCH_BOSSFISH, COMPLETE_SPOT_QUEST, CATCH_RECORD and COLLECT_XP.
        /// </summary>
        public static int GetWeeklyQuestCounter(WeeklyQuestDefinition definition, TimedQuestTypeEnum timedQuestTypeEnum)
        {
            switch (timedQuestTypeEnum)
            {
                // Every weekly getter lists its cases in this same order, which keeps the four
                // switches easy to compare.
                case TimedQuestTypeEnum.FISH_COUNT:
                    return definition.FISH_COUNT;
                case TimedQuestTypeEnum.RESEARCH_FISH:
                    return definition.RESEARCH_FISH;
                case TimedQuestTypeEnum.UPGRADE_EQUIPMENT:
                    return definition.UPGRADE_EQUIPMENT;
                case TimedQuestTypeEnum.SEND_SHIP:
                    return definition.SEND_SHIP;
                case TimedQuestTypeEnum.COMPLETE_DAILY_CHALLENGE:
                    return definition.COMPLETE_DAILY_CHALLENGE;
                case TimedQuestTypeEnum.COMPLETE_DAILY_QUEST:
                    return definition.COMPLETE_DAILY_QUEST;
                case TimedQuestTypeEnum.CATCH_BOSSFISH:
                    return definition.CATCH_BOSSFISH;
                case TimedQuestTypeEnum.COMPLETE_SPOT_QUEST:
                    return definition.COMPLETE_SPOT_QUEST;
                case TimedQuestTypeEnum.CATCH_RECORD:
                    return definition.CATCH_RECORD;
                case TimedQuestTypeEnum.COLLECT_XP:
                    return definition.COLLECT_XP;
            }

            // A daily-only type, for example SC_COUNT, returns 0 here even if the daily definition
            // sets it.
            return 0;
        }

        /// <summary>
        /// Reads the _AMOUNT field for the type, with the same ten cases as GetWeeklyQuestCounter.
        /// </summary>
        public static int GetWeeklyQuestRewardAmount(WeeklyQuestDefinition definition, TimedQuestTypeEnum timedQuestTypeEnum)
        {
            switch (timedQuestTypeEnum)
            {
                case TimedQuestTypeEnum.FISH_COUNT:
                    return definition.FISH_COUNT_AMOUNT;
                case TimedQuestTypeEnum.RESEARCH_FISH:
                    return definition.RESEARCH_FISH_AMOUNT;
                case TimedQuestTypeEnum.UPGRADE_EQUIPMENT:
                    return definition.UPGRADE_EQUIPMENT_AMOUNT;
                case TimedQuestTypeEnum.SEND_SHIP:
                    return definition.SEND_SHIP_AMOUNT;
                case TimedQuestTypeEnum.COMPLETE_DAILY_CHALLENGE:
                    return definition.COMPLETE_DAILY_CHALLENGE_AMOUNT;
                case TimedQuestTypeEnum.COMPLETE_DAILY_QUEST:
                    return definition.COMPLETE_DAILY_QUEST_AMOUNT;
                case TimedQuestTypeEnum.CATCH_BOSSFISH:
                    return definition.CATCH_BOSSFISH_AMOUNT;
                case TimedQuestTypeEnum.COMPLETE_SPOT_QUEST:
                    return definition.COMPLETE_SPOT_QUEST_AMOUNT;
                case TimedQuestTypeEnum.CATCH_RECORD:
                    return definition.CATCH_RECORD_AMOUNT;
                case TimedQuestTypeEnum.COLLECT_XP:
                    return definition.COLLECT_XP_AMOUNT;
            }

            // Returns 0 for any type outside the ten weekly cases.
            return 0;
        }

        /// <summary>
        /// Weekly fields use the _ID suffix, not the daily _ITEM_ID, so COLLECT_XP reads
        /// COLLECT_XP_ID.
        /// </summary>
        public static int GetWeeklyQuestRewardItemId(WeeklyQuestDefinition definition, TimedQuestTypeEnum timedQuestTypeEnum)
        {
            switch (timedQuestTypeEnum)
            {
                case TimedQuestTypeEnum.FISH_COUNT:
                    return definition.FISH_COUNT_ID;
                case TimedQuestTypeEnum.RESEARCH_FISH:
                    return definition.RESEARCH_FISH_ID;
                case TimedQuestTypeEnum.UPGRADE_EQUIPMENT:
                    return definition.UPGRADE_EQUIPMENT_ID;
                case TimedQuestTypeEnum.SEND_SHIP:
                    return definition.SEND_SHIP_ID;
                case TimedQuestTypeEnum.COMPLETE_DAILY_CHALLENGE:
                    return definition.COMPLETE_DAILY_CHALLENGE_ID;
                case TimedQuestTypeEnum.COMPLETE_DAILY_QUEST:
                    return definition.COMPLETE_DAILY_QUEST_ID;
                case TimedQuestTypeEnum.CATCH_BOSSFISH:
                    return definition.CATCH_BOSSFISH_ID;
                case TimedQuestTypeEnum.COMPLETE_SPOT_QUEST:
                    return definition.COMPLETE_SPOT_QUEST_ID;
                case TimedQuestTypeEnum.CATCH_RECORD:
                    return definition.CATCH_RECORD_ID;
                case TimedQuestTypeEnum.COLLECT_XP:
                    return definition.COLLECT_XP_ID;
            }

            // Falls back to 0, as in the other numeric getters.
            return 0;
        }

        /// <summary>
        /// Reads the _TYPE field, the weekly form of the daily _ITEM_TYPE.
        /// </summary>
        public static ItemTypeEnum GetWeeklyQuestRewardItemType(WeeklyQuestDefinition definition, TimedQuestTypeEnum timedQuestTypeEnum)
        {
            switch (timedQuestTypeEnum)
            {
                case TimedQuestTypeEnum.FISH_COUNT:
                    return definition.FISH_COUNT_TYPE;
                case TimedQuestTypeEnum.RESEARCH_FISH:
                    return definition.RESEARCH_FISH_TYPE;
                case TimedQuestTypeEnum.UPGRADE_EQUIPMENT:
                    return definition.UPGRADE_EQUIPMENT_TYPE;
                case TimedQuestTypeEnum.SEND_SHIP:
                    return definition.SEND_SHIP_TYPE;
                case TimedQuestTypeEnum.COMPLETE_DAILY_CHALLENGE:
                    return definition.COMPLETE_DAILY_CHALLENGE_TYPE;
                case TimedQuestTypeEnum.COMPLETE_DAILY_QUEST:
                    return definition.COMPLETE_DAILY_QUEST_TYPE;
                case TimedQuestTypeEnum.CATCH_BOSSFISH:
                    return definition.CATCH_BOSSFISH_TYPE;
                case TimedQuestTypeEnum.COMPLETE_SPOT_QUEST:
                    return definition.COMPLETE_SPOT_QUEST_TYPE;
                case TimedQuestTypeEnum.CATCH_RECORD:
                    return definition.CATCH_RECORD_TYPE;
                case TimedQuestTypeEnum.COLLECT_XP:
                    return definition.COLLECT_XP_TYPE;
            }

            // Same CURRENCY fallback as the daily version; for example, USE_BAIT here gives
            // CURRENCY without reading the definition.
            return ItemTypeEnum.CURRENCY;
        }
    }
}
