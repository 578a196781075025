/*
 * Holds one fish's runtime data: its definition, the shared upgrade table, its collection card and
 * its catch record. XP and Sc values are a base from the definition times a size factor read from
 * a BalancingValues table by size category, times a factor from the upgrade definition at a level;
 * the strength value uses only the first two. The overloads without a level use the card's current
 * level, while the level overloads let callers evaluate other levels. FillFromPO and GetPO map the
 * persisted fields to and from FishPO.
 */
using System;
using Briletec.Definition;
using Briletec.Persistence;
using UnityEngine;

namespace Briletec
{
    public class FishVO : ObservableVO<FishVO>, IItem
    {
        public FishDefinition Definition;
        public FishUpgradeDefinitionList FishUpgradeDefinitionList;
        public CollectionCardVO CollectionCard;
        public FishSizeCategoryEnum RecordSizeCategory;
        public float RecordSize;
        public int CatchCounter;

        // Implementing IItem
        public ItemTypeEnum ItemType => ItemTypeEnum.FISH;
        public int ItemId => Definition.Id;
        public RarityEnum Rarity => Definition.Rarity;

        /// <summary>
        /// A zero RecordSize means no catch has been recorded yet, since CountCatch only stores
        /// sizes above the current record.
        /// </summary>
        public bool HasRecord()
        {
            return RecordSize > 0;
        }

        public FishUpgradeDefinition GetFishUpgradeDefinition()
        {
            return GetFishUpgradeDefinition(CollectionCard.Level.CurrentLevel);
        }

        public FishUpgradeDefinition GetFishUpgradeDefinition(int level)
        {
            // The level is used directly as the index, so level 0 reads the first entry.
            return FishUpgradeDefinitionList.FishUpgradeDefinition[level];
        }

        public FishSizeCategoryEnum GetMaxSizeCategory()
        {
            return GetMaxSizeCategory(CollectionCard.Level.CurrentLevel);
        }

        /// <summary>
        /// Walks the size distribution up to the first zero weight and returns the last index
        /// before it. Example: weights [60, 30, 0, 10] give index 1, so the 10 after the gap is not
        /// considered; an empty list or a zero first weight gives 0.
        /// </summary>
        public FishSizeCategoryEnum GetMaxSizeCategory(int level)
        {
            var fishUpgradeDefinition = GetFishUpgradeDefinition(level);
            int maxSizeIndex = 0;
            for (int i = 0; i < fishUpgradeDefinition.FishSizeDistribution.IdList.Count; i++)
            {
                if (fishUpgradeDefinition.FishSizeDistribution.IdList[i] == 0) break;
                maxSizeIndex = i;
            }
            return ((FishSizeCategoryEnum) maxSizeIndex);
        }

        #region XP

        public int GetXpGain(FishSizeCategoryEnum fishSizeCategory)
        {
            return GetXpGain(fishSizeCategory, CollectionCard.Level.CurrentLevel);
        }

        public int GetXpGain(FishSizeCategoryEnum fishSizeCategory, int level)
        {
            float sizeFactor = BalancingValues.FISH_XP_SIZE_FACTOR[(int) fishSizeCategory];
            float levelFactor = GetFishUpgradeDefinition(level).XpGainFactor;
            // Mathf.RoundToInt rounds the product to the nearest int. Example: base 10, size
            // factor 1.5 and level factor 1.2 give 18.
            return Mathf.RoundToInt(Definition.BaseXpGain * sizeFactor * levelFactor);
        }

        public float GetAvarageXpGain(int level)
        {
            return GetAvarageForDistribution(level, GetXpGain);
        }

        #endregion

        #region SC

        public int GetScValue(FishSizeCategoryEnum fishSizeCategory)
        {
            return GetScValue(fishSizeCategory, CollectionCard.Level.CurrentLevel);
        }

        public int GetScValue(FishSizeCategoryEnum fishSizeCategory, int level)
        {
            float sizeFactor = BalancingValues.FISH_SELL_SIZE_FACTOR[(int) fishSizeCategory];
            float levelFactor = GetFishUpgradeDefinition(level).ScGainFactor;
            // Same shape as the XP formula but with the sell size factor and ScGainFactor.
            return Mathf.RoundToInt(Definition.BaseScGain * sizeFactor * levelFactor);
        }

        public float GetAvarageScValue(int level)
        {
            return GetAvarageForDistribution(level, GetScValue);
        }

        #endregion

        #region Battle

        public float GetFFF(FishSizeCategoryEnum fishSizeCategory)
        {
            return GetFFF(fishSizeCategory, CollectionCard.Level.CurrentLevel);
        }

        public float GetFFF(FishSizeCategoryEnum fishSizeCategory, int level)
        {
            float sizeFactor = BalancingValues.FISH_STRENGTH_SIZE_FACTOR[(int) fishSizeCategory];
            // Example: BaseStrength 20 with a strength size factor of 1.5 gives 30.
            return Definition.BaseStrength * sizeFactor;
        }

        public float GetCatchChance(FishSizeCategoryEnum fishSizeCategory, float equipmentSetPower)
        {
            // Power is weighed against the fish's strength, then clamped to 0.1–0.8. Example:
            // power 30 against strength 10 gives 0.75; power 90 against 10 gives 0.9, clamped to
            // 0.8.
            float catchChance = equipmentSetPower / (equipmentSetPower + GetFFF(fishSizeCategory));
            return (Mathf.Clamp(catchChance, 0.1f, 0.8f));
        }

        #endregion

        /// <summary>
        /// Weights are percentages. The distribution and the values are both read at the given
        /// level.
        /// </summary>
        public float GetAvarageForDistribution(int level, Func<FishSizeCategoryEnum, int, int> valueFunction)
        {
            float avarage = 0f;
            FishSizeDistribution fishSizeDistribution = GetFishUpgradeDefinition(level).FishSizeDistribution;

            for (int i = 0; i < fishSizeDistribution.IdList.Count; i++)
            {
                float sizeOccurrence = fishSizeDistribution.IdList[i];

                if (sizeOccurrence > 0)
                {
                    // Categories with zero weight skip the valueFunction call. Example: weights
                    // [50, 30, 20] with values 10, 20 and 40 give 5 + 6 + 8 = 19.
                    avarage += sizeOccurrence / 100 * valueFunction((FishSizeCategoryEnum) i, level);
                }
            }

            // Rounds to one decimal: 12.34 becomes 123.4, then 123, then 12.3.
            return Mathf.Round(avarage * 10) / 10;
        }

        public FishVO Clone()
        {
            // Definition and upgrade table are shared references, but the card is new, so the
            // clone's card level and count change without touching this fish. Record and counter
            // start at defaults until FillFromPO sets them.
            var result = new FishVO
            {
                Definition = Definition,
                FishUpgradeDefinitionList = FishUpgradeDefinitionList,
                CollectionCard = new CollectionCardVO(Definition.Id, CollectionCard.CardUpgradeDefinition)
            };
            return result;
        }

        public void FillFromPO(FishPO po)
        {
            // Overwrites every persisted field, so the fish ends up exactly as saved regardless of
            // its prior state.
            RecordSizeCategory =(FishSizeCategoryEnum) po.Cat;
            CollectionCard.Level.CurrentLevel = po.Lvl;
            CollectionCard.CollectedCards = po.Cards;
            RecordSize = po.Size;
            CatchCounter = po.Count;
        }

        public FishPO GetPO()
        {
            // Id is written alongside the five values so FishService can find the matching fish on
            // load.
            var result = new FishPO
            {
                Id = Definition.Id,
                Lvl = CollectionCard.Level.CurrentLevel,
                Cards = CollectionCard.CollectedCards,
                Cat = (int) RecordSizeCategory,
                Size = RecordSize,
                Count = CatchCounter
            };
            return result;
        }
    }
}
