/*
 * Holds the game's fixed tuning numbers as static fields, grouped into general constants, booster
 * settings, a cast start grid and two lookups that turn a CastResult into a tease item count and a
 * stat multiplier. There is no instance state; every member is reached through the class name, and
 * most fields are static readonly, set once when the type is initialized. Some values only make
 * sense together, such as ROWS and COLUMNS with CastStartFields, so keep related values in step.
 */
using System.Collections.Generic;

namespace Briletec
{
    public class BalancingValues
    {
        #region Constants

        public static readonly int TURNS_PER_LEVEL = 10;

        public static readonly int RETRY_CATCH_COST_HC = 19;
        public static readonly int EXTRA_TURNS_COST = 9;
        public static readonly int EXTRA_TURNS_COUNT = 5;

        public static readonly int MAX_ENERGY = 5;
        public static readonly int ENERGY_REFILL_RATE = 1800; // 30 mins

        public static readonly int START_HC = 0;
        public static readonly int START_SC = 0;

        public static readonly int COLUMNS = 5;
        public static readonly int ROWS = 6;
        public static readonly int DEFAULT_BAIT = 3300;
        public static readonly int START_BAIT = 3301;
        public static readonly int START_BAIT_AMOUNT = 0;

        public static readonly float THROW_TIME = 1f;

        public static readonly float CAST_RESULT_PERFECT = 0.9f; //The normalized hit position (0 = Miss, 1 = Perfect)
        public static readonly float CAST_RESULT_GOOD = 0.75f; //The normalized hit position (0 = Miss, 1 = Perfect)

        /// <summary>
        /// The three size factor tables hold five entries each and line up entry by entry; at the
        /// last entry selling and XP scale by 1.5 while strength scales by 10. Reading an index
        /// outside 0..4 throws IndexOutOfRangeException.
        /// </summary>
        public static readonly float[] FISH_SELL_SIZE_FACTOR = new float[] { 1f, 1.1f, 1.2f, 1.3f, 1.5f };
        public static readonly float[] FISH_XP_SIZE_FACTOR = new float[] { 1f, 1.1f, 1.2f, 1.3f, 1.5f };
        public static readonly float[] FISH_STRENGTH_SIZE_FACTOR = new float[] { 1f, 2f, 3f, 5f, 10f };
        
        /// <summary>
        /// The three weights 75, 20 and 5 sum to 100, so each reads as a percentage; keep the total
        /// at 100 when changing one.
        /// </summary>
        public static List<int> LEVEL_COMPLETE_BONUSITEM_RARITY = new List<int> { 75, 20, 5 };
        public static int LEVEL_COMPLETE_MAX_ITEM_COUNT = 1;

        public static readonly int MAX_SHIPS = 3;
        public static readonly int SHIP_SEND_TIME_IN_SECONDS = 4 * 60 * 60;
        public static readonly int FISHGROUND_RECOVERING_TIME_IN_SECONDS = 2 * 60 * 60; // 2 hours
        /// <summary>
        /// The 3f makes this a float division, about 1.667; written as 5 / 3 it would be integer
        /// division and give 1. Over the 240 minutes of SHIP_SEND_TIME_IN_SECONDS this comes to
        /// 400.
        /// </summary>
        public static readonly float SHIP_SKIP_HC_COST_PER_MINUTE = 5 / 3f;
        public static readonly int[] FISHGROUNDS_FOR_SHIP_UNLOCK = new int[] { 1, 5, 10 };

        public static readonly int ACTIVITY_CHEST_TARGET = 15;
        public static readonly int ACTIVITY_CHEST_REWARD_BOX = 9709;

        public static readonly int MARKET_REFRESH_COST_HC = 150;
        public static readonly int MARKET_OFFER_TIME_IN_SECONDS = 4 * 60 * 60;
        public static readonly int MARKET_GACHA_BOX_REWARD_ID = 9000;
        public static readonly int MARKET_SELL_PRICE_HC = 1;

        public static readonly int MARKET_SURPLUS_MAX_OFFERS = 6;
        public static readonly int MARKET_SURPLUS_MAX_PRIO_OFFERS = 3;
        public static readonly int MARKET_SURPLUS_MIN_CARD_COUNT_FOR_PRIO = 10;
        public static readonly float MARKET_SURPLUS_PRIO_LIMIT_FACTOR = 0.33f;
        public static readonly int MARKET_SURPLUS_MIN_LIMIT = 3;
        public static readonly int MARKET_SURPLUS_MAX_LIMIT = 6;

        public static readonly float IMPOSSIBLE_WHEN_HARD_DIFFICULTY = 0.2f;
        public static readonly float IMPOSSIBLE_WHEN_HARD_BOOSTER_REDUCTION = 0.5f;

        #endregion

        #region Boosters

        /// <summary>
        /// Indexing this dictionary with a BoosterType that has no entry throws
        /// KeyNotFoundException; TryGetValue avoids that.
        /// </summary>
        public static readonly Dictionary<BoosterType, int> BOOSTER_COST = new Dictionary<BoosterType, int>()
            {
                { BoosterType.SONAR, 150 },
                { BoosterType.DYNAMITE, 250 },
                { BoosterType.SUPERPULL, 200 },
                { BoosterType.SLOWMO, 120 }
            };

        public static int[] SpotOrder = new int[] { 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, };

        public static readonly int BOOSTER_BUY_COUNT = 5;
        public static readonly int BOOSTER_START_COUNT = 0;

        public static readonly float BOOSTER_SUPER_PULL_STAMINA_REDUCTION = 0.6f;
        public static readonly float BOOSTER_SUPER_PULL_LINE_LENGTH = 0.6f;

        public static readonly int BOOSTER_SLOWMO_HIT_COUNT = 9999;
        
        /// <summary>
        /// GRID_BOOSTER and FIGHT_BOOSTER split the four priced boosters into two pairs with no
        /// overlap, so each key of BOOSTER_COST is in exactly one of the lists.
        /// </summary>
        public static List<BoosterType> GRID_BOOSTER = new List<BoosterType> { BoosterType.SONAR, BoosterType.DYNAMITE };
        public static List<BoosterType> FIGHT_BOOSTER = new List<BoosterType> { BoosterType.SUPERPULL, BoosterType.SLOWMO };

        #endregion

        /// <summary>
        /// Six rows by five columns, matching ROWS and COLUMNS, indexed [row, column]; the first
        /// and last rows are all 0, and the value rises to 2 in the central block of 2 rows by 3
        /// columns.
        /// </summary>
        public static int[,] CastStartFields = new int[,]
        {
            {0, 0, 0, 0, 0},
            {1, 1, 1, 1, 1},
            {1, 2, 2, 2, 1},
            {1, 2, 2, 2, 1},
            {1, 1, 1, 1, 1},
            {0, 0, 0, 0, 0}
        };

        public static readonly float RetryStartStaminaFactor = 0.75f;

        /// <summary>
        /// Being const, the string is copied into each calling assembly at compile time, so
        /// changing it needs those assemblies rebuilt.
        /// </summary>
        public const string SAVEGAME_NAME = "mainstate";

        public static int GetCastTeaseItems(CastResult castResult)
        {
            switch (castResult)
            {
                case CastResult.OK:
                    return 1;
                case CastResult.GOOD:
                    return 2;
                case CastResult.PERFECT:
                    return 3;
            }

            // Any other CastResult value falls through the switch and gets 0 items.
            return 0;
        }

        /// <summary>
        /// Returns a multiplier, not an additive bonus: a value of 200 times the PERFECT factor
        /// gives 200 * 1.10 = 220.
        /// </summary>
        public static float GetCastStatBonus(CastResult castResult)
        {
            switch (castResult)
            {
                case CastResult.OK:
                    return 1f;
                case CastResult.GOOD:
                    return 1.05f;
                case CastResult.PERFECT:
                    return 1.10f;
            }

            // Unlisted results get 1, the same neutral factor as OK, so only GOOD and PERFECT
            // change a value.
            return 1f;
        }
    }
}
