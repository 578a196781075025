/*
 * Accumulates the stats of several equipment items into one total. Attack, strength, speed, crit
 * and the fish distribution bonuses are summed, while the three guaranty stats keep the largest
 * value seen. Fields hold raw totals, and the two getters round to one decimal place.
 */
using System;
using UnityEngine;

namespace Briletec
{
    public class EquipmentSetStatsVO : IEquipmentStats
    {
        public float Attack;
        public float Strength;
        public float Speed;
        public float CritChance;
        public float CritPower;

        public float FishRarityDistributionBonus;
        public float FishSizeDistributionBonus;
        public float FishTileDistributionBonus;

        /// <summary>
        /// These three guaranty fields hold a maximum, not a sum.
        /// </summary>
        public float MinRarityGuaranty;
        public float CatchOfTheDayGuaranty;
        public float BossFishGuaranty;

        public EquipmentSetStatsVO()
        {
        }

        /// <summary>
        /// Rounds with Mathf.Round(x * 10) / 10. For example, a stored 12.34 becomes 123.4, rounds
        /// to 123, and is returned as 12.3. A stat not handled in the switch throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public float GetEquipmentStatValue(EquipmentStatEnum equipmentStat)
        {
            float value;

            switch (equipmentStat)
            {
                case EquipmentStatEnum.Attack:
                    value = Attack;
                    break;
                case EquipmentStatEnum.Strength:
                    value = Strength;
                    break;
                case EquipmentStatEnum.Speed:
                    value = Speed;
                    break;
                case EquipmentStatEnum.CritChance:
                    value = CritChance;
                    break;
                case EquipmentStatEnum.CritPower:
                    value = CritPower;
                    break;
                case EquipmentStatEnum.FishRarityDistributionBonus:
                    value = FishRarityDistributionBonus;
                    break;
                case EquipmentStatEnum.FishSizeDistributionBonus:
                    value = FishSizeDistributionBonus;
                    break;
                case EquipmentStatEnum.FishTileDistributionBonus:
                    value = FishTileDistributionBonus;
                    break;
                case EquipmentStatEnum.MinRarityGuaranty:
                    value = MinRarityGuaranty;
                    break;
                case EquipmentStatEnum.CatchOfTheDayGuaranty:
                    value = CatchOfTheDayGuaranty;
                    break;
                case EquipmentStatEnum.BossFishGuaranty:
                    value = BossFishGuaranty;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("equipmentStat", equipmentStat, null);
            }

            return Mathf.Round(value * 10.0f) / 10.0f;
        }

        /// <summary>
        /// Averages the raw main-stat fields and rounds to one decimal. For example, 10, 20 and 31
        /// give 61 / 3 ≈ 20.33, returned as 20.3.
        /// </summary>
        public float GetEquipmentPowerLevel()
        {
            float value = (Speed + Strength + Attack) / 3.0f;
            return Mathf.Round(value * 10.0f) / 10.0f;
        }

        /// <summary>
        /// Walks every value of EquipmentStatEnum, so an enum member not handled in the switch
        /// below throws. Each value passed in is the item's already-rounded stat at its current
        /// level.
        /// </summary>
        public void AddEquipmentValuesToSet(EquipmentVO equipmentVO)
        {
            foreach (EquipmentStatEnum equipmentStatEnum in Enum.GetValues(typeof(EquipmentStatEnum)))
            {
                AddEquipmentStatValue(equipmentStatEnum, equipmentVO.GetEquipmentStatValue(equipmentStatEnum));
            }
        }

        public void AddEquipmentStatValue(EquipmentStatEnum equipmentStat, float valueToAdd)
        {
            switch (equipmentStat)
            {
                case EquipmentStatEnum.Attack:
                    Attack += valueToAdd;
                    break;
                case EquipmentStatEnum.Strength:
                    Strength += valueToAdd;
                    break;
                case EquipmentStatEnum.Speed:
                    Speed += valueToAdd;
                    break;
                case EquipmentStatEnum.CritChance:
                    CritChance += valueToAdd;
                    break;
                case EquipmentStatEnum.CritPower:
                    CritPower += valueToAdd;
                    break;
                case EquipmentStatEnum.FishRarityDistributionBonus:
                    FishRarityDistributionBonus += valueToAdd;
                    break;
                case EquipmentStatEnum.FishSizeDistributionBonus:
                    FishSizeDistributionBonus += valueToAdd;
                    break;
                case EquipmentStatEnum.FishTileDistributionBonus:
                    FishTileDistributionBonus += valueToAdd;
                    break;
                case EquipmentStatEnum.MinRarityGuaranty:
                    // Keeps the larger value. For example, adding 0.5 and then 0.3 leaves 0.5, and
                    // a negative value never drops it below the starting 0.
                    MinRarityGuaranty = Mathf.Max(MinRarityGuaranty, valueToAdd);
                    break;
                case EquipmentStatEnum.CatchOfTheDayGuaranty:
                    CatchOfTheDayGuaranty = Mathf.Max(CatchOfTheDayGuaranty, valueToAdd);
                    break;
                case EquipmentStatEnum.BossFishGuaranty:
                    BossFishGuaranty = Mathf.Max(BossFishGuaranty, valueToAdd);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("equipmentStat", equipmentStat, null);
            }
        }
    }
}
