/*
 * Builds a random GeneratedLevel for a fishing spot from the spot definition's weighted
 * distributions, the equipment set's stat bonuses and a bonus factor from the cast result.
 * GenerateLevel fills the board in a fixed order: rocks, then wood, then fish, then the pool of
 * collectables. Each step reads the board's current free cells, so later items never land on
 * earlier ones. A start marker holds the start cell during generation so nothing is placed there.
 * One System.Random drives the draws, except for the fish size offset, which uses Unity's random.
 */
namespace Briletec
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Briletec.Definition;
    using UnityEngine;
    using Zenject;
    using Random = System.Random;

    public class LevelGenerator : ILevelGenerator
    {
        [Inject] private FishService fishService;
        [Inject] private EquipmentService equipmentService;
        [Inject] private TimedQuestService timedQuestService;
        [Inject] private PlayerService playerService;

        public GeneratedLevel GenerateLevel(SpotVO spotVO, Vector2 startPosition, EquipmentSetVO equipmentSetVO, bool spawnBossFishPossible, bool spawnBossFish, CastResult castResult)
        {
            var level = new GeneratedLevel(BalancingValues.COLUMNS, BalancingValues.ROWS)
            {
                StartPosition = startPosition,
                TeaseStartItems = BalancingValues.GetCastTeaseItems(castResult)
            };

            var rand = new Random();

            SetLevelDifficulty(level);

            var startPosItem = new StartPosLevelItem();
            // Occupying the start cell first keeps GetFreePositions from offering it to any later
            // step.
            level.AddLevelItem(startPosition, startPosItem);

            // This factor scales the equipment bonuses used for fish amount, rarity and size.
            float bonusFactor = BalancingValues.GetCastStatBonus(castResult);

            this.GenerateFixedBlocker(rand, level, spotVO.Definition);
            this.GenerateMovableBlocker(rand, level, spotVO.Definition);
            this.GenerateArtifacts(rand, level);
            this.GenerateFish(rand, level, spotVO.Definition, equipmentSetVO.GetFullEquipmentSetStats(), spawnBossFishPossible, spawnBossFish, bonusFactor);
            this.GenerateItems(rand, level, spotVO.Definition, equipmentSetVO.GetFullEquipmentSetStats(), bonusFactor);

            // Only the Items entry is removed. The marker stays in the map, so the start cell is
            // still not free afterwards.
            level.Items.Remove(startPosItem);

            return level;
        }

        private void SetLevelDifficulty(GeneratedLevel level)
        {
            // The difficulty is fixed to MEDIUM here, so only that branch runs. It sets tease time
            // 2, 4 turns without a fish reveal, 5 turns without any reveal, an incoming-fish
            // reveal chance of 0 and a fleeing-fish reveal chance of 1.
            LevelDifficulty currentDifficulty = LevelDifficulty.MEDIUM;
            
            switch (currentDifficulty)
            {
                case LevelDifficulty.TUTORIAL:
                    level.StartTeaseTime = int.MaxValue;
                    level.MaxTurnsWithoutFishReveal = 3;
                    level.MaxTurnsWithouthReveal = 4;
                    level.RevealIncommingFishChance = 1.0f;
                    level.RevealFleeingFishChance = 1.0f;
                    break;
                case LevelDifficulty.EASY:
                    level.StartTeaseTime = 3;
                    level.MaxTurnsWithoutFishReveal = 3;
                    level.MaxTurnsWithouthReveal = 4;
                    level.RevealIncommingFishChance = 0.5f;
                    level.RevealFleeingFishChance = 1.0f;
                    break;
                case LevelDifficulty.MEDIUM:
                    level.StartTeaseTime = 2;
                    level.MaxTurnsWithoutFishReveal = 4;
                    level.MaxTurnsWithouthReveal = 5;
                    level.RevealIncommingFishChance = 0.0f;
                    level.RevealFleeingFishChance = 1.0f;
                    break;
                case LevelDifficulty.HARD:
                    level.StartTeaseTime = 1;
                    level.MaxTurnsWithoutFishReveal = 5;
                    level.MaxTurnsWithouthReveal = 6;
                    level.RevealIncommingFishChance = 0.0f;
                    level.RevealFleeingFishChance = 0.5f;
                    break;
                case LevelDifficulty.NIGHTMARE:
                    level.StartTeaseTime = 1;
                    level.MaxTurnsWithoutFishReveal = int.MaxValue;
                    level.MaxTurnsWithouthReveal = int.MaxValue;
                    level.RevealIncommingFishChance = 0.0f;
                    level.RevealFleeingFishChance = 0.0f;
                    break;
            }
        }

        private void GenerateFixedBlocker(Random rand, GeneratedLevel level, SpotDefinition spotDefinition)
        {
            // The weighted draw is used directly as the number of rock cells, so a draw of 0
            // places none.
            int desiredBlockerAmount = RandomHelper.WeightedRandom(rand, spotDefinition.FixedBlockerTileDistribution.IdList);
            if (desiredBlockerAmount > 0)
            {
                // The positions are indexed directly, so the drawn count must not exceed the
                // number of free cells.
                List<Vector2> positions = level.GetFreePositions();
                // Shuffling and then taking the first n positions gives n distinct random cells.
                positions.Shuffle(rand);

                for (int i = 0; i < desiredBlockerAmount; i++)
                {
                    Vector2 pos = positions[i];
                    level.AddLevelItem(pos, new BasicLevelItem(LevelItemType.Item_Rock));
                }
            }
        }

        private void GenerateMovableBlocker(Random rand, GeneratedLevel level, SpotDefinition spotDefinition)
        {
            // Works like the rock step, but places wood items on the cells that are still free
            // after the rocks.
            int desiredBlockerAmount = RandomHelper.WeightedRandom(rand, spotDefinition.MovableBlockerTileDistribution.IdList);
            if (desiredBlockerAmount > 0)
            {
                List<Vector2> positions = level.GetFreePositions();
                positions.Shuffle(rand);

                for (int i = 0; i < desiredBlockerAmount; i++)
                {
                    Vector2 pos = positions[i];
                    level.AddLevelItem(pos, new BasicLevelItem(LevelItemType.Item_Wood));
                }
            }
        }

        private void GenerateArtifacts(Random rand, GeneratedLevel level)
        {
        }

        private void GenerateFish(Random rand, GeneratedLevel level, SpotDefinition spotDefinition, EquipmentSetStatsVO equipmentSetStatsVO, bool spawnBossFishPossible, bool spawnBossFish, float bonusFactor)
        {
            // Only fish listed for this spot are candidates for the daily, rarity and regular
            // picks.
            List<FishVO> fishList = this.fishService.GetFishList(spotDefinition.FishInSpot.IdList);
            var fishLevelItems = new List<FishLevelItem>();

            // HINT: Amount of fish in a level also includes special occuring fish.
            List<int> fishAmountList = RandomHelper.AddFactorToWeightList(spotDefinition.FishTileDistribution.IdList, Mathf.RoundToInt(equipmentSetStatsVO.GetEquipmentStatValue(EquipmentStatEnum.FishTileDistributionBonus) * bonusFactor), 1, 5);
            // The weights were shifted by the fish-tile bonus times the cast factor, rounded with
            // Mathf.RoundToInt, which sends halves to the even integer. For example, a stat of 3
            // with a factor of 1.5 gives 4.5, which rounds to 4.
            int desiredFishAmount = RandomHelper.WeightedRandom(rand, fishAmountList);

            // Generate special occuring fish:

            // Boss
            bool isBossFishGuaranty = Mathf.RoundToInt(equipmentSetStatsVO.BossFishGuaranty) == 1;
            // && binds tighter than ||, so spawnBossFish alone forces a boss.
            // spawnBossFishPossible also needs the equipment's boss guarantee stat to round to 1.
            if (spawnBossFish || spawnBossFishPossible && isBossFishGuaranty)
            {
                // The boss is looked up by id and is not taken from this spot's fish list.
                FishVO bossFish = this.fishService.GetFish(spotDefinition.BossFishId);
                // Each special fish takes one slot from the drawn count, floored at 0. When the
                // count is smaller than the number of specials, the level holds more fish than
                // were drawn: a count of 1 with a boss and a daily fish gives 2 fish.
                desiredFishAmount = Mathf.Max(0, desiredFishAmount - 1);
                fishLevelItems.Add(this.CreateFishLevelItem(rand, bossFish, equipmentSetStatsVO, bonusFactor, spotDefinition.Id));
            }

            // Catch of the Day
            bool isCatchOfTheDayGuaranty = Mathf.RoundToInt(equipmentSetStatsVO.CatchOfTheDayGuaranty) == 1;
            if (isCatchOfTheDayGuaranty)
            {
                List<int> dailyCatchFishIds = this.timedQuestService.GetDailyChallangeFishIds();
                List<FishVO> todCatchList = fishList.FindAll(f => dailyCatchFishIds.Contains(f.Definition.Id));
                // Skipped if none of this spot's fish are in the daily list.
                if (todCatchList.Count > 0)
                {
                    FishVO todFish = todCatchList[rand.Next(todCatchList.Count)];

                    desiredFishAmount = Mathf.Max(0, desiredFishAmount - 1);
                    fishLevelItems.Add(this.CreateFishLevelItem(rand, todFish, equipmentSetStatsVO, bonusFactor, spotDefinition.Id));
                }
            }

            // Rarity Guaranty
            RarityEnum rarityGuaranty = (RarityEnum)equipmentSetStatsVO.MinRarityGuaranty;
            // MinRarityGuaranty is read as a RarityEnum, and only values above COMMON trigger the
            // guarantee. Only fish of exactly that rarity qualify, so a spot with none of that
            // rarity gets no extra fish.
            if (rarityGuaranty > RarityEnum.COMMON)
            {
                List<FishVO> rarityCatchList = fishList.FindAll(i => i.Definition.Rarity == rarityGuaranty);
                if (rarityCatchList.Count > 0)
                {
                    FishVO rareFish = rarityCatchList[rand.Next(0, rarityCatchList.Count)];
                    desiredFishAmount = Mathf.Max(0, desiredFishAmount - 1);
                    fishLevelItems.Add(this.CreateFishLevelItem(rand, rareFish, equipmentSetStatsVO, bonusFactor, spotDefinition.Id));
                }
            }
            
            List<int> fishRarityList;

            // At player level 2, the spot's rarity weights are replaced by 100 and 0. The second
            // rarity entry then carries no weight, and the equipment bonus is ignored.
            if (this.playerService.PlayerLevel == 2)
            {
                fishRarityList = new List<int>()
                {
                    100,
                    0
                };
            }
            else
            {
                // Generate rest of the fish.
                fishRarityList = RandomHelper.AddFactorToWeightList(spotDefinition.FishRarityDistribution.IdList, Mathf.RoundToInt(equipmentSetStatsVO.GetEquipmentStatValue(EquipmentStatEnum.FishRarityDistributionBonus) * bonusFactor), 1, 5);
            }

            // Each fish draws its own rarity, so the spot must hold at least one fish of every
            // rarity the weights can produce. If the filtered list is empty, rand.Next(0, 0)
            // returns 0 and the index throws.
            for (int i = 0; i < desiredFishAmount; i++)
            {
                RarityEnum fishRarity = (RarityEnum)RandomHelper.WeightedRandom(rand, fishRarityList);
                List<FishVO> fishListForRarity = fishList.FindAll(entry => entry.Definition.Rarity == fishRarity);
                FishVO fishVO = fishListForRarity[rand.Next(0, fishListForRarity.Count)];

                fishLevelItems.Add(this.CreateFishLevelItem(rand, fishVO, equipmentSetStatsVO, bonusFactor, spotDefinition.Id));
            }

            // Free cells are read after the blockers are placed, so fish go only on open cells.
            // There must be at least as many free cells as fish.
            List<Vector2> freePositions = level.GetFreePositions();
            freePositions.Shuffle(rand);

            for (int i = 0; i < fishLevelItems.Count; i++)
            {
                Vector2 level_pos = freePositions[i];
                level.AddLevelItem(level_pos, fishLevelItems[i]);
                level.FishLevelItems.Add(fishLevelItems[i]);
            }
        }

        private FishLevelItem CreateFishLevelItem(Random rand, FishVO fishVO, EquipmentSetStatsVO equipmentSetStatsVO, float bonusFactor, int spotId)
        {
            // The size category is drawn first because the exact size is computed inside that
            // category's band.
            FishSizeCategoryEnum fishSizeCategory = this.GetFishSizeCategory(rand, fishVO, equipmentSetStatsVO, bonusFactor);
            float fishSize = this.GetActualFishSize(rand, fishVO, equipmentSetStatsVO, fishSizeCategory, bonusFactor);

            return new FishLevelItem
            {
                SpotId = spotId,
                FishVO = fishVO,
                FishSizeCategory = fishSizeCategory,
                Size = fishSize
            };
        }

        private FishSizeCategoryEnum GetFishSizeCategory(Random rand, FishVO fishVO, EquipmentSetStatsVO equipmentSetStatsVO, float bonusFactor)
        {
            // Player level 2 gets category D regardless of the fish or the equipment.
            if (this.playerService.PlayerLevel == 2)
            {
                return FishSizeCategoryEnum.D;
            }

            // The weights come from the fish's upgrade definition, shifted by the size bonus times
            // the cast factor. The drawn value is cast straight to the category enum.
            List<int> fishSizeCategoryAmounts = RandomHelper.AddFactorToWeightList(fishVO.GetFishUpgradeDefinition().FishSizeDistribution.IdList, Mathf.RoundToInt(equipmentSetStatsVO.GetEquipmentStatValue(EquipmentStatEnum.FishSizeDistributionBonus) * bonusFactor), 1, 5);
            return (FishSizeCategoryEnum)RandomHelper.WeightedRandom(rand, fishSizeCategoryAmounts);
        }

        private float GetActualFishSize(Random rand, FishVO fishVO, EquipmentSetStatsVO equipmentSetStatsVO, FishSizeCategoryEnum sizeCategory, float bonusFactor)
        {
            // The min-to-max size range is split into one equal band per name in
            // FishSizeCategoryEnum, and the category's integer value selects the band.
            int splitTypes = Enum.GetNames(typeof(FishSizeCategoryEnum)).Length;

            float totalDifference = fishVO.Definition.MaxSize - fishVO.Definition.MinSize;
            float sizeDifference = totalDifference / splitTypes;

            float baseSize = fishVO.Definition.MinSize + ((int)sizeCategory * sizeDifference);

            // Within a band, a second weighted draw over 50/30/15/5, shifted by the same size
            // bonus, picks a sub-step. stepSize divides the band by the length of that list.
            List<int> sizeDistribution = RandomHelper.AddFactorToWeightList(new List<int> { 50, 30, 15, 5 }, Mathf.RoundToInt(equipmentSetStatsVO.GetEquipmentStatValue(EquipmentStatEnum.FishSizeDistributionBonus) * bonusFactor), 1, 5);
            int step = RandomHelper.WeightedRandom(rand, sizeDistribution);
            float stepSize = sizeDifference / sizeDistribution.Count;

            // Example: min 10, max 50 and four category names give bands of 10, and category value
            // 1 starts at 20. With four weights, stepSize is 2.5, so a drawn step of 2 gives 25
            // plus a Unity random offset between 0 and 2.5.
            float actualSize = baseSize + ((stepSize * step) + UnityEngine.Random.Range(0f, stepSize));
            // Rounds to two decimals, so 25.437 becomes 25.44.
            return Mathf.Round(actualSize * 100) / 100;
        }

        private void GenerateItems(Random rand, GeneratedLevel level, SpotDefinition spotDefinition, EquipmentSetStatsVO equipmentSetStatsVO, float bonusFactor)
        {
            // Every collectable is gathered into this pool first. Placement happens at the end and
            // is capped by MaxItems.
            var placedItems = new List<ILevelItem>();

            // SC - amount & count:
            List<int> sc_distribution = spotDefinition.SCTileDistribution.IdList;
            int sc_tileAmount = RandomHelper.WeightedRandom(rand, sc_distribution);
            for (int i = 0; i < sc_tileAmount; ++i)
            {
                var scItem = new CurrencyItem(LevelItemType.Item_SC);
                // The upper bound of Next is exclusive, hence SCValueMax + 1 so the maximum can be
                // drawn. The floor leaves the integer unchanged.
                scItem.Amount = Mathf.FloorToInt(rand.Next(spotDefinition.SCValueMin, spotDefinition.SCValueMax + 1));
                placedItems.Add(scItem);
            }

            // HC - amount & count:
            List<int> hc_distribution = spotDefinition.HCTileDistribution.IdList;
            int hc_tileAmount = RandomHelper.WeightedRandom(rand, hc_distribution);
            for (int i = 0; i < hc_tileAmount; ++i)
            {
                var hcItem = new CurrencyItem(LevelItemType.Item_HC);
                // The HC amount is itself a weighted draw, not a range.
                hcItem.Amount = Mathf.FloorToInt(RandomHelper.WeightedRandom(rand, spotDefinition.HCAmountDistribution.IdList));
                placedItems.Add(hcItem);
            }

            // Equipment amount & rarities:
            List<int> equipment_distribution = spotDefinition.EquipmentTileDistribution.IdList;
            int equipment_count = RandomHelper.WeightedRandom(rand, equipment_distribution);

            // Each equipment tile draws its own rarity.
            for (int i = 0; i < equipment_count; ++i)
            {
                List<int> rarities = spotDefinition.EquipmentRarityDistribution.IdList;
                var equipment_rarity = (RarityEnum)RandomHelper.WeightedRandom(rand, rarities);

                // Candidates must match the drawn rarity and the spot's environment category, and
                // must be droppable. If the result is empty, the next line has nothing to index,
                // so every rarity the spot can draw needs at least one such item.
                List<EquipmentVO> rareEquipmentList = this.equipmentService.EquipmentCollection
                    .Values.Select(v => v)
                    .Where(v => v.Definition.Rarity == equipment_rarity 
                    && v.Definition.EnvironmentCategory == spotDefinition.EnvironmentCategory
                    && v.Definition.CanDrop)
                    .ToList();

                var equipmentVO = rareEquipmentList[rand.Next(0, rareEquipmentList.Count)];

                List<int> energyAmountsDistribution = spotDefinition.EnergyAmountDistribution.IdList;
                int amount = RandomHelper.WeightedRandom(rand, energyAmountsDistribution);

                // The object initializer sets EquipmentVO, which the Rarity override reads.
                var equipmentItem = new EquipmentItem { EquipmentVO = equipmentVO, Amount = amount };

                placedItems.Add(equipmentItem);
            }

            // Energy amount & count:
            List<int> energy_distribution = spotDefinition.EnergyTileDistribution.IdList;
            int energy_tileAmount = RandomHelper.WeightedRandom(rand, energy_distribution);
            for (int i = 0; i < energy_tileAmount; ++i)
            {
                var energyItem = new EnergyItem();
                energyItem.Amount = RandomHelper.WeightedRandom(rand, spotDefinition.EnergyAmountDistribution.IdList);
                placedItems.Add(energyItem);
            }

            // EnergyRefill amount & count:
            List<int> energyRefill_distribution = spotDefinition.EnergyRefillTileDistribution.IdList;
            int energyRefill_tileAmount = RandomHelper.WeightedRandom(rand, energyRefill_distribution);
            for (int i = 0; i < energyRefill_tileAmount; ++i)
            {
                // Refill and oil items get no amount, so they keep the default of 1.
                var energyRefillItem = new EnergyRefillItem();
                placedItems.Add(energyRefillItem);
            }

            // TurnsMinus amount & count:
            List<int> turnsMinus_distribution = spotDefinition.TurnsMinusTileDistribution.IdList;
            int turnsMinus_tileAmount = RandomHelper.WeightedRandom(rand, turnsMinus_distribution);
            for (int i = 0; i < turnsMinus_tileAmount; ++i)
            {
                var turnsMinusItem = new TurnsMinusItem();
                turnsMinusItem.Amount = RandomHelper.WeightedRandom(rand, spotDefinition.TurnsMinusAmountDistribution.IdList);
                placedItems.Add(turnsMinusItem);
            }

            // TurnsPlus amount & count:
            List<int> turnsPlus_distribution = spotDefinition.TurnsPlusTileDistribution.IdList;
            int turnsPlus_tileAmount = RandomHelper.WeightedRandom(rand, turnsPlus_distribution);
            for (int i = 0; i < turnsPlus_tileAmount; ++i)
            {
                var turnsPlusItem = new TurnsPlusItem();
                turnsPlusItem.Amount = RandomHelper.WeightedRandom(rand, spotDefinition.TurnsPlusAmountDistribution.IdList);
                placedItems.Add(turnsPlusItem);
            }

            // Oil count:
            List<int> oil_distribution = spotDefinition.OilTileDistribution.IdList;
            int oil_tileAmount = RandomHelper.WeightedRandom(rand, oil_distribution);
            for (int i = 0; i < oil_tileAmount; ++i)
            {
                var oilItem = new OilItem();
                placedItems.Add(oilItem);
            }

            // Shuffling both lists makes it random which items survive the MaxItems cap as well as
            // where they land. Items past the cap are dropped.
            List<Vector2> freePositions = level.GetFreePositions();
            freePositions.Shuffle(rand);
            placedItems.Shuffle(rand);

            var item_cnt = placedItems.Count;
            // Example: 9 pooled items with MaxItems 6 places 6 of them, and a MaxItems of 0 or
            // less places none. There must be at least that many free cells.
            for (int i = 0; i < Mathf.Min(spotDefinition.MaxItems, item_cnt); ++i)
            {
                var placed_pos = freePositions[i];
                level.AddLevelItem(placed_pos, placedItems[i]);
            }
        }
    }
}
