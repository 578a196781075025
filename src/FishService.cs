/*
 * Keeps the live state of every fish, built once from definitions, and changes it as cards are
 * collected, removed or spent on upgrades and as catches are counted. Each change fires
 * fishUpdatedSignal for listeners and calls PersistModel from the PersistentModel base. Saving
 * writes only unlocked fish. Loading copies saved values onto fish that already exist, so
 * InitDefinitions has to run before FillFromPO or every saved entry is ignored.
 */
using System.Collections.Generic;
using System.Linq;
using Briletec.Definition;
using Briletec.Persistence;
using Zenject;

namespace Briletec
{
    // Handled Persistence as PersistentModel
    public class FishService : PersistentModel<FishServicePO>
    {
        /// <summary>
        /// Keyed by definition Id; entries are added only by InitDefinitions and never removed.
        /// </summary>
        public readonly Dictionary<int, FishVO> FishCollection = new Dictionary<int, FishVO>();

        [Inject] private FishUpdatedSignal fishUpdatedSignal;

        /// <summary>
        /// Dictionary.Add throws on a repeated Id, so duplicate fish definitions or a second call
        /// stop initialisation with an exception.
        /// </summary>
        public void InitDefinitions(FishDefinitionList fishDefinitionList, CardUpgradeDefinitionList cardUpgradeDefinitionList,
            FishUpgradeDefinitionList fishUpgradeDefinitionList)
        {
            foreach (var fishDefinition in fishDefinitionList.FishDefinition)
            {
                // The card upgrade list is indexed by the rarity's integer value, so its order has
                // to follow RarityEnum.
                var cardUpgradeDefinition = cardUpgradeDefinitionList.CardUpgradeDefinition[(int)fishDefinition.Rarity];
                var collectionCardVO = new CollectionCardVO(fishDefinition.Id, cardUpgradeDefinition);
                var fishVO = new FishVO
                {
                    Definition = fishDefinition,
                    FishUpgradeDefinitionList = fishUpgradeDefinitionList,
                    CollectionCard = collectionCardVO
                };
                FishCollection.Add(fishDefinition.Id, fishVO);
            }
        }

        public FishVO GetFish(int id)
        {
            // An unknown id leaves fishVO at its default, so null is returned.
            FishCollection.TryGetValue(id, out var fishVO);
            return fishVO;
        }

        public List<FishVO> GetFishList(List<int> idList)
        {
            var result = new List<FishVO>();
            foreach (var id in idList)
            {
                // Unknown ids are skipped, the order follows idList, and a repeated id appears
                // twice in the result.
                FishCollection.TryGetValue(id, out var fishVO);
                if (fishVO != null) result.Add(fishVO);
            }

            return result;
        }

        public List<FishVO> GetFishList(EnvironmentCategoryEnum environmentCategory)
        {
            return FishCollection.Values.Select(v => v).Where(v => (v.Definition.EnvironmentCategory == environmentCategory)).ToList();
        }

        public void CollectCard(int id, int amount)
        {
            var fishVO = GetFish(id);
            if (fishVO != null)
            {
                fishVO.CollectionCard.CollectedCards += amount;
                fishUpdatedSignal.Fire(fishVO);
                PersistModel();
            }
        }

        /// <summary>
        /// Fires one signal per matched fish but persists only once at the end, even when no id
        /// matched.
        /// </summary>
        public void CollectCards(Dictionary<int, int> cards)
        {
            foreach (var idAmountPair in cards)
            {
                var fishVO = GetFish(idAmountPair.Key);
                if (fishVO != null)
                {
                    fishVO.CollectionCard.CollectedCards += idAmountPair.Value;
                    fishUpdatedSignal.Fire(fishVO);
                }
            }

            PersistModel();
        }

        public void RemoveCard(int id, int amount)
        {
            var fishVO = GetFish(id);
            if (fishVO != null)
            {
                fishVO.CollectionCard.CollectedCards -= amount;
                fishUpdatedSignal.Fire(fishVO);
                PersistModel();
            }
        }

        public void UpgradeCard(int id)
        {
            var fishVO = GetFish(id);
            if (fishVO != null && fishVO.CollectionCard.CanBeUpgraded)
            {
                // CardCostForNextLevel is read before CurrentLevel is raised, so the charge is
                // taken at the pre-upgrade level.
                fishVO.CollectionCard.CollectedCards -= fishVO.CollectionCard.CardCostForNextLevel;
                fishVO.CollectionCard.Level.CurrentLevel++;
                fishUpdatedSignal.Fire(fishVO);
                PersistModel();
            }
        }

        public void CountCatch(int id, float size, FishSizeCategoryEnum fishSizeCategory)
        {
            // CollectCard already signals and persists; the signal and save below repeat both
            // after the counter and record change.
            CollectCard(id, 1);
            var fishVO = GetFish(id);
            fishVO.CatchCounter++;

            // Only a strictly larger size replaces the record, so a catch equal to the record
            // keeps the old size category.
            if (size > fishVO.RecordSize)
            {
                fishVO.RecordSize = size;
                fishVO.RecordSizeCategory = fishSizeCategory;
            }

            fishUpdatedSignal.Fire(fishVO);
            PersistModel();
        }

        public int FishCaught()
        {
            // Sums catch counters over all fish, locked ones included.
            return FishCollection.Values.Sum(f => f.CatchCounter);
        }

        public int FishDiscovered()
        {
            return FishCollection.Values.Count(f => f.CollectionCard.IsUnlocked);
        }

        #region PersistentModel

        public override void FillFromPO(FishServicePO po)
        {
            foreach (var fishPO in po.FishCollection)
            {
                // Saved entries whose Id has no definition are ignored; fish absent from the save
                // keep their initial values.
                FishCollection.TryGetValue(fishPO.Id, out var fishVO);
                fishVO?.FillFromPO(fishPO);
            }
        }

        /// <summary>
        /// Builds detached copies filled from the save without touching FishCollection; each Id in
        /// po has to exist in FishCollection.
        /// </summary>
        public List<FishVO> ParseFishListFromPO(FishServicePO po)
        {
            var result = new List<FishVO>();
            foreach (var fishPO in po.FishCollection)
            {
                var fishVO = GetFish(fishPO.Id).Clone();
                fishVO.FillFromPO(fishPO);
                result.Add(fishVO);
            }

            return result;
        }

        public override FishServicePO GetPO()
        {
            var result = new FishServicePO();
            foreach (var fishVO in FishCollection.Values)
            {
                // Locked fish are left out of the save, and on load they keep their initial
                // values.
                if (fishVO.CollectionCard.IsUnlocked) result.FishCollection.Add(fishVO.GetPO());
            }

            return result;
        }

        #endregion
    }
}
