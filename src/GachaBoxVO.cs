/*
 * Opens gacha boxes. For each item of a box definition it decides whether the item appears, how
 * many, and which concrete fish, equipment, set or booster it is. The results are collected as
 * ProductItems in a GachaBoxVO, which ProductService later grants. All draws for one box come from
 * a single System.Random seeded from another, and items are processed in definition order, so each
 * step consumes the shared sequence in turn. It also summarises the guaranteed content of a box
 * for display. InitDefinitions must be called before any lookup; the fish, equipment and spot
 * services supply candidates and unlocked environments.
 */
using System.Collections.Generic;
using System.Linq;
using Briletec.Definition;
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class GachaBoxService
    {
        [Inject] private EquipmentService equipmentService;
        [Inject] private FishService fishService;
        [Inject] private SpotService spotService;
        [Inject] private ProductService productService;

        /// <summary>
        /// Set only by InitDefinitions and read by every lookup.
        /// </summary>
        private GachaBoxDefinitionList gachaBoxDefinitionList;

        public void InitDefinitions(GachaBoxDefinitionList gachaBoxDefinitionList)
        {
            this.gachaBoxDefinitionList = gachaBoxDefinitionList;
        }

        public GachaBoxSummaryVO GetGachaBoxSummary(int id)
        {
            // Find returns the first definition with this id.
            var gachaBoxDefinition = gachaBoxDefinitionList.GachaBoxDefinition.Find(i => i.Id==id);
            var gachaBoxSummaryVO = new GachaBoxSummaryVO();
            // One zero per RarityEnum name, so MinRarity can be indexed by a rarity's integer
            // value.
            var amountRarityTypes = System.Enum.GetNames(typeof(RarityEnum)).Length;
            for (var rarityId = 0; rarityId < amountRarityTypes; rarityId++)
            {
                gachaBoxSummaryVO.MinRarity.Add(0);
            }
            foreach (var boxItem in gachaBoxDefinition.BoxItem)
            {
                // Only items with SpawnChance 100 count, because others may not appear. MinCards
                // and MaxCards sum the guaranteed amount ranges.
                if (boxItem.SpawnChance != 100) continue;
                gachaBoxSummaryVO.MinCards += boxItem.AmountMin;
                gachaBoxSummaryVO.MaxCards += boxItem.AmountMax;

                int minRarity = GetMinRarity(boxItem);

                // The guaranteed minimum is credited to the lowest rarity with a nonzero weight.
                // Example: RarityDistribution [0, 70, 30] with AmountMin 3 adds 3 to MinRarity[1].
                gachaBoxSummaryVO.MinRarity[minRarity]+=boxItem.AmountMin;

            }
            foreach(var boxItem in gachaBoxDefinition.BoxItem)
            {
                if (boxItem.SpawnChance != 100) continue;
                switch (boxItem.ItemType)
                {
                    case ItemTypeEnum.CURRENCY:
                        gachaBoxSummaryVO.Currency.CountToDictionary((CurrencyType) boxItem.ItemId, boxItem.AmountMin);
                        break;
                    case ItemTypeEnum.EQUIPMENT:
                        // When the equipment-type weight at index 3 is 100, the item is tallied
                        // under Baits, otherwise under Equipment, keyed by its lowest possible
                        // rarity.
                        int minRarity = GetMinRarity(boxItem);
                        (boxItem.EquipmentTypeDistribution.IdList[3] == 100 ? gachaBoxSummaryVO.Baits : gachaBoxSummaryVO.Equipment).CountToDictionary(
                            (RarityEnum) minRarity, boxItem.AmountMin);
                        break;
                    case ItemTypeEnum.BOOSTER:
                        // Boosters are summed into a single count of their minimum amounts.
                        gachaBoxSummaryVO.Booster+=boxItem.AmountMin;
                        break;
                }
            }

            return gachaBoxSummaryVO;
        }

        private int GetMinRarity(BoxItem boxItem)
        {
            // Items without a rarity distribution, and distributions whose weights are all zero,
            // report rarity 0.
            if (boxItem.RarityDistribution == null)
                return 0;
            for (int weighColIndex=0;weighColIndex< boxItem.RarityDistribution.IdList.Count;weighColIndex++)
            {
                int weight = boxItem.RarityDistribution.IdList[weighColIndex];
                if (weight > 0)
                    return weighColIndex;
            }
            return 0;
        }

        public string GetGachaBoxIconId(int id)
        {
            var gachaBoxDefinition = gachaBoxDefinitionList.GachaBoxDefinition.Find(i => i.Id==id);
            return (gachaBoxDefinition.IconId);
        }

        public void GrantGachaBox(GachaBoxVO gachaBoxVO)
        {
            // Grants each rolled item in list order through ProductService.
            gachaBoxVO.CardList.ForEach(i => { productService.GrantProductItem(i, false); });
        }

        public void GrantGachaBoxItem(ProductItem productItem)
        {
            productService.GrantProductItem(productItem, false);
        }

        public GachaBoxVO RollGachaBox(int id)
        {
            // Stays null when no definition has this id, so callers get null for an unknown box.
            GachaBoxVO gachaBoxVO = null;
            var gachaBoxDefinition = gachaBoxDefinitionList.GachaBoxDefinition.Find(i => i.Id==id);
            if (gachaBoxDefinition != null)
            {
                // A temporary generator picks the seed for the generator that drives every roll of
                // this box.
                var gamechangerId = new System.Random().Next();
                var rand = new System.Random(gamechangerId);
                
                gachaBoxVO = new GachaBoxVO(gachaBoxDefinition);

                // Items are rolled in definition order; changing that order changes which draws
                // each item gets for the same seed.
                foreach (var boxItem in gachaBoxDefinition.BoxItem)
                {
                    bool success = SpawnBoxSuccess(rand, boxItem);
                    if (success)
                    {
                        var amount = RollAmount(rand, boxItem);
                        int itemId = RollItemId(rand, gachaBoxDefinition, boxItem);
                        var productItem = new ProductItem(boxItem.ItemType, itemId, amount, boxItem.Refill);
                        gachaBoxVO.CardList.Add(productItem);
                    }
                }
            }

            return gachaBoxVO;
        }

        private bool SpawnBoxSuccess(System.Random rand, BoxItem boxItem)
        {
            bool result;
            // A chance of 100 succeeds without drawing, so guaranteed items do not advance the
            // random sequence.
            if (boxItem.SpawnChance == 100)
            {
                result = true;
            }
            else
            {
                // Next(0, 100) yields 0 to 99, so SpawnChance 25 succeeds on the 25 values 0 to
                // 24, and 0 never succeeds.
                var roll = rand.Next(0, 100);
                result = roll < boxItem.SpawnChance;
            }

            return result;
        }

        private int RollAmount(System.Random rand, BoxItem boxItem)
        {
            int result;
            if (boxItem.AmountDistribution != null)
            {
                // The weighted draw over AmountDistribution is used as the amount itself.
                result = RandomHelper.WeightedRandom(rand,boxItem.AmountDistribution.IdList);;
            }
            else
            {
                // The upper bound of Next is exclusive, hence the +1. Example: min 2 and max 4
                // give 2, 3 or 4.
                result = rand.Next(boxItem.AmountMin, boxItem.AmountMax + 1);
            }

            return result;
        }

        private int RollItemId(System.Random rand, GachaBoxDefinition gachaBoxDefinition, BoxItem boxItem)
        {
            var result = boxItem.ItemId;
            // A nonzero ItemId fixes the item. An ItemId of 0 asks for a random pick by type, and
            // types without a case here, such as CURRENCY, keep 0.
            if (result == 0)
            {
                switch (boxItem.ItemType)
                {
                    case ItemTypeEnum.EQUIPMENT:
                        result = RollEqupmentId(rand, gachaBoxDefinition, boxItem);
                        break;
                    case ItemTypeEnum.EQUIPMENT_SET:
                        result = RollEqupmentSetId(rand, gachaBoxDefinition, boxItem);
                        break;
                    case ItemTypeEnum.FISH:
                        result = RollFishId(rand, gachaBoxDefinition, boxItem);
                        break;
                    case ItemTypeEnum.BOOSTER:
                        result = RollBooster(rand, boxItem);
                        break;
                }
            }

            return result;
        }

        private int RollEqupmentId(System.Random rand, GachaBoxDefinition gachaBoxDefinition, BoxItem boxItem)
        {
            // Draws happen in the order rarity, environment, equipment type.
            var rarity = RollRarity(rand, boxItem);
            var environmentCategory = RollEnvironmentCategory(rand, gachaBoxDefinition, boxItem);
            var equipmentType = (EquipmentTypeEnum) RandomHelper.WeightedRandom(rand,boxItem.EquipmentTypeDistribution.IdList);
            // Candidates must match all three draws and have CanDrop set; one is then picked
            // uniformly.
            var result = equipmentService.EquipmentCollection.Values.Select(v => v)
                .Where(v => (v.Definition.EquipmentType == equipmentType && v.Definition.Rarity == rarity &&
                             v.Definition.EnvironmentCategory == environmentCategory && v.Definition.CanDrop)).ToList();
            if (result.Count == 0)
            {
                // When no candidate matches, the drawn filter values are logged.
                Debug.LogWarning("RollEqupment Failed");
                Debug.LogWarning("equipmentType " + equipmentType);
                Debug.LogWarning("rarity " + rarity);
                Debug.LogWarning("environmentCategory " + environmentCategory);
            }

            return (result[rand.Next(0, result.Count)].Definition.Id);
        }

        private int RollEqupmentSetId(System.Random rand, GachaBoxDefinition gachaBoxDefinition, BoxItem boxItem)
        {
            var environmentCategory = RollEnvironmentCategory(rand, gachaBoxDefinition, boxItem);
            // Only the environment is drawn; EquipmentService supplies the set for that
            // environment.
            return (equipmentService.GetEquipmentSetForEnvironment(environmentCategory).ItemId);
        }

        private int RollFishId(System.Random rand, GachaBoxDefinition gachaBoxDefinition, BoxItem boxItem)
        {
            var rarity = RollRarity(rand, boxItem);
            var environmentCategory = RollEnvironmentCategory(rand, gachaBoxDefinition, boxItem);
            // Candidates must match the drawn rarity and environment; one is then picked
            // uniformly.
            var result = fishService.FishCollection.Values.Select(v => v)
                .Where(v => (v.Definition.Rarity == rarity && v.Definition.EnvironmentCategory == environmentCategory))
                .ToList();
            if (result.Count == 0)
            {
                Debug.LogWarning("RollFish Failed");
                Debug.LogWarning("rarity " + rarity);
                Debug.LogWarning("environmentCategory " + environmentCategory);
            }

            return (result[rand.Next(0, result.Count)].Definition.Id);
        }

        private int RollBooster(System.Random rand, BoxItem boxItem)
        {
            // The weighted draw over BoosterTypeDistribution is used as the booster id.
            return RandomHelper.WeightedRandom(rand,boxItem.BoosterTypeDistribution.IdList);
        }

        private RarityEnum RollRarity(System.Random rand, BoxItem boxItem)
        {
            // The drawn value is cast to RarityEnum, so weight positions follow the enum's order.
            return (RarityEnum) RandomHelper.WeightedRandom(rand,boxItem.RarityDistribution.IdList);
        }

        private EnvironmentCategoryEnum RollEnvironmentCategory(System.Random rand,
            GachaBoxDefinition gachaBoxDefinition, BoxItem boxItem, int plusLockedAmonnt=0)
        {
            var environmentList = boxItem.EnvironmentTypeDistribution.IdList;
            // With LimitEnvironmentType set, weights of environments the spot service reports as
            // locked are zeroed before the draw. plusLockedAmonnt is passed through to that query.
            if (gachaBoxDefinition.LimitEnvironmentType)
            {
                environmentList = RemoveLockedEnvironments(boxItem.EnvironmentTypeDistribution.IdList, plusLockedAmonnt);
            }

            return (EnvironmentCategoryEnum) RandomHelper.WeightedRandom(rand,environmentList);
        }

        private List<int> RemoveLockedEnvironments(List<int> idList, int plusLockedAmonnt=0)
        {
            // Builds a new list, so the definition's weights stay unchanged.
            var result = new List<int>();
            var unlockedEnvironments = spotService.GetUnlockedEnvironments(plusLockedAmonnt);

            for (int i = 0; i < idList.Count; i++)
            {
                // Keeps a weight only where the environment at the same index is unlocked.
                // Example: weights [50, 30, 20] with [true, false, true] give [50, 0, 20]. The
                // unlocked list needs at least as many entries as idList.
                result.Add(unlockedEnvironments[i]?idList[i]:0);
            }

            return result;
        }
    }

    /// <summary>
    /// Display summary of a box's guaranteed contents, filled by GetGachaBoxSummary.
    /// </summary>
    public class GachaBoxSummaryVO
    {
        public int MinCards, MaxCards, Booster;
        /// <summary>
        /// Indexed by a rarity's integer value; each slot sums the minimum amounts of guaranteed
        /// items whose lowest rarity is that slot.
        /// </summary>
        public List<int> MinRarity = new List<int>();
        public Dictionary<CurrencyType, int> Currency = new Dictionary<CurrencyType, int>();
        public Dictionary<RarityEnum, int> Equipment = new Dictionary<RarityEnum, int>();
        public Dictionary<RarityEnum, int> Baits = new Dictionary<RarityEnum, int>();
    }

    public class GachaBoxVO
    {
        public readonly GachaBoxDefinition Definition;

        /// <summary>
        /// Filled by RollGachaBox, with one entry per box item that spawned.
        /// </summary>
        public List<ProductItem> CardList = new List<ProductItem>();

        public GachaBoxVO(GachaBoxDefinition definition)
        {
            Definition = definition;
        }

       
        /// <summary>
        /// Counts entries, not amounts, since each ProductItem carries its own amount.
        /// </summary>
        public int CardAmount => CardList.Count;
    }
}
