/*
 * One environment's equipment set, holding part lists per equipment type, consumables such as
 * bait, and an unlock flag that is its only saved state. Each stat getter builds a fresh
 * EquipmentSetStatsVO and feeds items into it, and the getters differ only in which items and
 * stats they include. Item stats are read at each item's current card level, so totals change as
 * the shared EquipmentVO objects are upgraded.
 */
using System.Collections.Generic;
using Briletec.Persistence;

namespace Briletec
{
    public class EquipmentSetVO : IItem
    {
        public readonly EnvironmentCategoryEnum EnvironmentCategory;
        /// <summary>
        /// Filled from outside. In the shown code only BAIT is set, by
        /// EquipmentService.CheckConsumables.
        /// </summary>
        public readonly Dictionary<EquipmentTypeEnum, EquipmentVO> Consumables = new Dictionary<EquipmentTypeEnum, EquipmentVO>();
        /// <summary>
        /// Each list holds every item of that type for this exact category, and all of them count
        /// toward the totals below.
        /// </summary>
        public readonly Dictionary<EquipmentTypeEnum, List<EquipmentVO>> EquipmentTypeParts;
        public bool IsUnlocked = false;


        public EquipmentSetVO(EnvironmentCategoryEnum environmentCategory, Dictionary<EquipmentTypeEnum, List<EquipmentVO>> equipmentTypeParts)
        {
            this.EnvironmentCategory = environmentCategory;
            this.EquipmentTypeParts = equipmentTypeParts;
        }

        public EquipmentVO GetConsumableVO(EquipmentTypeEnum equipmentTypeEnum)
        {
            EquipmentVO result;
            Consumables.TryGetValue(equipmentTypeEnum, out result);

            return result;
        }

        /// <summary>
        /// Sums attack, speed and strength over every part, leaves all other fields at 0, and
        /// leaves consumables out.
        /// </summary>
        public EquipmentSetStatsVO GetMainEquipmentSetStats()
        {
            var equipmentSetStatsVO = new EquipmentSetStatsVO();

            foreach (List<EquipmentVO> equipmentVOs in EquipmentTypeParts.Values)
            {
                foreach (EquipmentVO equipmentVO in equipmentVOs)
                {
                    equipmentSetStatsVO.AddEquipmentStatValue(EquipmentStatEnum.Attack,
                        equipmentVO.GetEquipmentStatValue(EquipmentStatEnum.Attack));
                    equipmentSetStatsVO.AddEquipmentStatValue(EquipmentStatEnum.Speed,
                        equipmentVO.GetEquipmentStatValue(EquipmentStatEnum.Speed));
                    equipmentSetStatsVO.AddEquipmentStatValue(EquipmentStatEnum.Strength,
                        equipmentVO.GetEquipmentStatValue(EquipmentStatEnum.Strength));
                }
            }

            return equipmentSetStatsVO;
        }

        /// <summary>
        /// Sums the crit and fish distribution bonuses only, so the main stats and guaranty stats
        /// stay 0.
        /// </summary>
        public EquipmentSetStatsVO GetSecondaryEquipmentSetStats()
        {
            var equipmentSetStatsVO = new EquipmentSetStatsVO();

            foreach (List<EquipmentVO> equipmentVOs in EquipmentTypeParts.Values)
            {
                foreach (EquipmentVO equipmentVO in equipmentVOs)
                {
                    equipmentSetStatsVO.AddEquipmentStatValue(EquipmentStatEnum.CritChance,
                        equipmentVO.GetEquipmentStatValue(EquipmentStatEnum.CritChance));
                    equipmentSetStatsVO.AddEquipmentStatValue(EquipmentStatEnum.CritPower,
                        equipmentVO.GetEquipmentStatValue(EquipmentStatEnum.CritPower));
                    equipmentSetStatsVO.AddEquipmentStatValue(EquipmentStatEnum.FishRarityDistributionBonus,
                        equipmentVO.GetEquipmentStatValue(EquipmentStatEnum.FishRarityDistributionBonus));
                    equipmentSetStatsVO.AddEquipmentStatValue(EquipmentStatEnum.FishSizeDistributionBonus,
                        equipmentVO.GetEquipmentStatValue(EquipmentStatEnum.FishSizeDistributionBonus));
                    equipmentSetStatsVO.AddEquipmentStatValue(EquipmentStatEnum.FishTileDistributionBonus,
                        equipmentVO.GetEquipmentStatValue(EquipmentStatEnum.FishTileDistributionBonus));
                }
            }

            return equipmentSetStatsVO;
        }

        /// <summary>
        /// Includes all stats from the parts but no consumables.
        /// </summary>
        public EquipmentSetStatsVO GetEquipmentSetStats()
        {
            var equipmentSetStatsVO = new EquipmentSetStatsVO();

            foreach (List<EquipmentVO> equipmentVOs in EquipmentTypeParts.Values)
            {
                foreach (EquipmentVO equipmentVO in equipmentVOs)
                {
                    equipmentSetStatsVO.AddEquipmentValuesToSet(equipmentVO);
                }
            }

            return equipmentSetStatsVO;
        }

        /// <summary>
        /// Includes all stats from the consumables only.
        /// </summary>
        public EquipmentSetStatsVO GetConsumableStats()
        {
            var equipmentSetStatsVO = new EquipmentSetStatsVO();

            foreach (EquipmentVO equipmentVO in Consumables.Values)
            {
                equipmentSetStatsVO.AddEquipmentValuesToSet(equipmentVO);
            }

            return equipmentSetStatsVO;
        }

        /// <summary>
        /// Feeds the parts and then the consumables into one total, so the guaranty stats take the
        /// maximum across both groups.
        /// </summary>
        public EquipmentSetStatsVO GetFullEquipmentSetStats()
        {
            var equipmentSetStatsVO = new EquipmentSetStatsVO();

            foreach (var equipmentVOs in EquipmentTypeParts.Values)
            {
                foreach (EquipmentVO equipmentVO in equipmentVOs)
                {
                    equipmentSetStatsVO.AddEquipmentValuesToSet(equipmentVO);
                }
            }

            foreach (EquipmentVO equipmentVO in Consumables.Values)
            {
                equipmentSetStatsVO.AddEquipmentValuesToSet(equipmentVO);
            }

            return equipmentSetStatsVO;
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for a type without a list. Sets built by
        /// EquipmentService have lists only for ROD, REEL and LINE.
        /// </summary>
        public EquipmentSetStatsVO GetEquipmentTypeStats(EquipmentTypeEnum equipmentType)
        {
            var equipmentSetStatsVO = new EquipmentSetStatsVO();

            List<EquipmentVO> equipmentVos = EquipmentTypeParts[equipmentType];

            foreach (EquipmentVO equipmentVO in equipmentVos)
            {
                equipmentSetStatsVO.AddEquipmentValuesToSet(equipmentVO);
            }

            return equipmentSetStatsVO;
        }

        /// <summary>
        /// Unlike GetEquipmentTypeStats, returns null instead of throwing for a missing type.
        /// </summary>
        public List<EquipmentVO> GetEquipmentPartsForTypeStats(EquipmentTypeEnum equipmentType)
        {
            List<EquipmentVO> equipmentVos;
            EquipmentTypeParts.TryGetValue(equipmentType, out equipmentVos);

            return equipmentVos;
        }


        public ItemTypeEnum ItemType
        {
            get { return ItemTypeEnum.EQUIPMENT_SET; }
        }

        /// <summary>
        /// The category's integer value serves as the item id, and rarity is fixed at COMMON.
        /// </summary>
        public int ItemId
        {
            get { return (int) EnvironmentCategory; }
        }

        public RarityEnum Rarity
        {
            get { return RarityEnum.COMMON; }
        }

        /// <summary>
        /// Only the unlock flag is saved. EquipmentService rebuilds parts and consumables when
        /// definitions load.
        /// </summary>
        public EquipmentSetPO GetPO()
        {
            var po = new EquipmentSetPO
            {
                IsUnlocked = IsUnlocked
            };

            return po;
        }

        public void FillFromPO(EquipmentSetPO po)
        {
            IsUnlocked = po.IsUnlocked;
        }
    }
}
