/*
 * One equipment item, combining its static definition, its collection card (level and collected
 * cards) and its owned stock. A stat value is the definition's base value times a per-level factor
 * from the shared upgrade list, which is indexed by the card's current level. Only level, card
 * count and amount are persisted.
 */
using System;
using Briletec.Definition;
using Briletec.Persistence;
using UnityEngine;

namespace Briletec
{
    public class EquipmentVO : ObservableVO<EquipmentVO>, IEquipmentStats, IItem
    {
        /// <summary>
        /// EquipmentService.InitDefinitions sets this card, and FillFromPO, GetPO and the stat
        /// getters read it, so it must be set before they run.
        /// </summary>
        public CollectionCardVO CollectionCard;
        public EquipmentDefinition Definition;
        public EquipmentUpgradeDefinitionList EquipmentUpgradeDefinitionList;
        /// <summary>
        /// The stock count, which availability checks ignore when the definition is unlimited.
        /// </summary>
        public int Amount;

        public EquipmentVO()
        {
        }

        public ItemTypeEnum ItemType
        {
            get { return ItemTypeEnum.EQUIPMENT; }
        }

        public int ItemId
        {
            get { return Definition.Id; }
        }

        public RarityEnum Rarity
        {
            get { return Definition.Rarity; }
        }


        /// <summary>
        /// True when there is stock above zero or supply is unlimited, so Amount 0 on an unlimited
        /// item still counts as available.
        /// </summary>
        public bool IsAmoutAvailable()
        {
            return Amount > 0 || Definition.IsUnlimited;
        }

        public bool FitsEnvironment(EnvironmentCategoryEnum environmentCategory)
        {
            // ALL-category gear fits every region.
            return Definition.EnvironmentCategory == EnvironmentCategoryEnum.ALL ||
                   Definition.EnvironmentCategory == environmentCategory;
        }

        /// <summary>
        /// The level is used directly as the list index, so entry n holds level n's factors and the
        /// level must be within the list's bounds.
        /// </summary>
        private EquipmentUpgradeDefinition GetEquipmentUpgradeDefinition(int level)
        {
            return EquipmentUpgradeDefinitionList.EquipmentUpgradeDefinition[level];
        }

        public float GetEquipmentStatValue(EquipmentStatEnum equipmentStat)
        {
            return GetEquipmentStatValue(equipmentStat, CollectionCard.Level.CurrentLevel);
        }

        /// <summary>
        /// Multiplies base by factor and rounds to one decimal. For example, base 4 with factor
        /// 1.25 gives 5.0, and base 3.3 with factor 1.1 gives 3.63, returned as 3.6.
        /// </summary>
        public float GetEquipmentStatValue(EquipmentStatEnum equipmentStat, int level)
        {
            float value = GetEquipmentStatBaseValue(equipmentStat) * GetLevelFactor(equipmentStat, level);

            return Mathf.Round(value * 10.0f) / 10.0f;
        }

        /// <summary>
        /// Returns zero at max level. Otherwise it returns the unrounded gap between the next and
        /// current level, e.g. base 4 with factors 1.25 and 1.5 gives 6 − 5 = 1.0.
        /// </summary>
        public float GetEquipmentStatValueUpgradeDelta(EquipmentStatEnum equipmentStat)
        {
            if (CollectionCard.Level.IsMaxLevel)
            {
                return 0.0f;
            }

            var currentValueFloat = GetEquipmentStatBaseValue(equipmentStat) *
                                    GetLevelFactor(equipmentStat, CollectionCard.Level.CurrentLevel);
            var nextValueFloat = GetEquipmentStatBaseValue(equipmentStat) *
                                 GetLevelFactor(equipmentStat, CollectionCard.Level.NextLevel);
            return nextValueFloat - currentValueFloat;
        }

        private float GetEquipmentStatBaseValue(EquipmentStatEnum equipmentStat)
        {
            switch (equipmentStat)
            {
                case EquipmentStatEnum.Attack:
                    return Definition.Attack;
                case EquipmentStatEnum.Strength:
                    return Definition.Strength;
                case EquipmentStatEnum.Speed:
                    return Definition.Speed;
                case EquipmentStatEnum.CritChance:
                    return Definition.CritChance;
                case EquipmentStatEnum.CritPower:
                    return Definition.CritPower;
                case EquipmentStatEnum.FishRarityDistributionBonus:
                    return Definition.FishRarityDistributionBonus;
                case EquipmentStatEnum.FishSizeDistributionBonus:
                    return Definition.FishSizeDistributionBonus;
                case EquipmentStatEnum.FishTileDistributionBonus:
                    return Definition.FishTileDistributionBonus;
                case EquipmentStatEnum.MinRarityGuaranty:
                    return Definition.MinRarityGuaranty;
                case EquipmentStatEnum.CatchOfTheDayGuaranty:
                    return Definition.CatchOfTheDayGuaranty;
                case EquipmentStatEnum.BossFishGuaranty:
                    return Definition.BossFishGuaranty;
                default:
                    throw new ArgumentOutOfRangeException("equipmentStat", equipmentStat, null);
            }
        }

        /// <summary>
        /// Non-upgradeable items get 1 without reading the upgrade list, so their level can be any
        /// value. The guaranty stats fall to the default case and are never scaled by level.
        /// </summary>
        private float GetLevelFactor(EquipmentStatEnum equipmentStat, int level)
        {
            if (!Definition.IsUpgradeable)
            {
                return 1f;
            }

            var equipmentUpgradeDefinition = GetEquipmentUpgradeDefinition(level);

            switch (equipmentStat)
            {
                case EquipmentStatEnum.Attack:
                    return equipmentUpgradeDefinition.AttackLevelFactor;
                case EquipmentStatEnum.Strength:
                    return equipmentUpgradeDefinition.StrengthLevelFactor;
                case EquipmentStatEnum.Speed:
                    return equipmentUpgradeDefinition.SpeedLevelFactor;
                case EquipmentStatEnum.CritChance:
                    return equipmentUpgradeDefinition.CritChanceLevelFactor;
                case EquipmentStatEnum.CritPower:
                    return equipmentUpgradeDefinition.CritPowerLevelFactor;
                case EquipmentStatEnum.FishRarityDistributionBonus:
                    return equipmentUpgradeDefinition.FishRarityDistributionBonusLevelFactor;
                case EquipmentStatEnum.FishSizeDistributionBonus:
                    return equipmentUpgradeDefinition.FishSizeDistributionBonusLevelFactor;
                case EquipmentStatEnum.FishTileDistributionBonus:
                    return equipmentUpgradeDefinition.FishTileDistributionBonusLevelFactor;
                default:
                    return 1f;
            }
        }

        /// <summary>
        /// Overwrites level, card count and amount with the saved values.
        /// </summary>
        public void FillFromPO(EquipmentPO po)
        {
            Amount = po.Amount;
            CollectionCard.Level.CurrentLevel = po.Lvl;
            CollectionCard.CollectedCards = po.Cards;
        }

        /// <summary>
        /// The Id lets EquipmentService.FillFromPO match this record back to its item.
        /// </summary>
        public EquipmentPO GetPO()
        {
            var po = new EquipmentPO
            {
                Id = Definition.Id,
                Lvl = CollectionCard.Level.CurrentLevel,
                Cards = CollectionCard.CollectedCards,
                Amount = Amount
            };

            return po;
        }
    }
}
