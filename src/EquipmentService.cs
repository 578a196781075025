/*
 * Owns every equipment item and the per-environment equipment sets, and keeps the player's
 * progress on them in a saved model. InitDefinitions must run first. It builds one EquipmentVO per
 * definition, each with a collection card, and then groups those same objects into the TROPICAL,
 * FOREST and ARCTIC sets, so a level or amount change made here is also seen by the sets. The
 * mutating methods fire an injected update signal and then call PersistModel. FillFromPO or
 * FillWithDefaults then apply saved or starting state to the built objects, and GetPO writes that
 * state back out.
 */
using System.Collections.Generic;
using System.Linq;
using Briletec;
using Briletec.Definition;
using Briletec.Persistence;
using Zenject;

namespace Briletec
{
    public class EquipmentService : PersistentModel<EquipmentServicePO>
    {
        /// <summary>
        /// Injected by Zenject. equipmentUpdatedSignal carries the changed item, and
        /// equipmentSetUpdatedSignal is fired only from UnlockEquipmentSet.
        /// </summary>
        [Inject]
        private EquipmentUpdatedSignal equipmentUpdatedSignal;
        [Inject]
        private EquipmentSetUpdatedSignal equipmentSetUpdatedSignal;


        /// <summary>
        /// Keyed by definition Id and filled only by InitDefinitions, where Dictionary.Add throws
        /// on a duplicate Id or on a second call with the same definitions.
        /// </summary>
        public readonly Dictionary<int, EquipmentVO> EquipmentCollection = new Dictionary<int, EquipmentVO>();
        /// <summary>
        /// Holds sets for TROPICAL, FOREST and ARCTIC only, so the indexer lookups below throw
        /// KeyNotFoundException for any other category, such as ALL.
        /// </summary>
        private readonly Dictionary<EnvironmentCategoryEnum, EquipmentSetVO> equipmentSets = new Dictionary<EnvironmentCategoryEnum, EquipmentSetVO>();

        public EquipmentService()
        {
        }

        public void InitDefinitions(EquipmentDefinitionList equipmentDefinitionList, CardUpgradeDefinitionList cardUpgradeDefinitionList, EquipmentUpgradeDefinitionList equipmentUpgradeDefinitionList)
        {
            foreach (EquipmentDefinition equipmentDefinition in equipmentDefinitionList.EquipmentDefinition)
            {
                // Non-upgradeable items take the card upgrade definition at index 5, and
                // upgradeable ones take the entry picked by their rarity.
                int cardIndex = 5;

                if (equipmentDefinition.IsUpgradeable)
                {
                    int[] rarityToIndex = {0, 1, 2, 3, 4};
                    // The rarity's integer value indexes a five-entry table, so a rarity outside 0
                    // to 4 throws IndexOutOfRangeException. For example, rarity value 2 selects
                    // card definition 2.
                    cardIndex = rarityToIndex[(int) equipmentDefinition.Rarity];
                }

                CardUpgradeDefinition cardUpgradeDefinition = cardUpgradeDefinitionList.CardUpgradeDefinition[cardIndex];

                CollectionCardVO collectionCardVO = new CollectionCardVO(equipmentDefinition.Id, cardUpgradeDefinition);

                if (!equipmentDefinition.CanDrop)
                {
                    // non-dropping cards can be used 
                    // they are always unlocked
                    collectionCardVO.Level.CurrentLevel = 1;
                }

                // An item that can drop and is not upgradeable keeps whatever level
                // CollectionCardVO starts with.
                if (equipmentDefinition.IsUpgradeable)
                {
                    collectionCardVO.Level.CurrentLevel = 1;
                }


                // Every item shares the same upgrade list and indexes it by its own card level.
                EquipmentVO equipmentVO = new EquipmentVO
                {
                    Definition = equipmentDefinition,
                    EquipmentUpgradeDefinitionList = equipmentUpgradeDefinitionList,
                    CollectionCard = collectionCardVO
                };


                EquipmentCollection.Add(equipmentDefinition.Id, equipmentVO);
            }

            // Sets are built only after the loop because their part lists and default bait are
            // read from the finished collection.
            InitEquipmentSets();
        }

        private void InitEquipmentSets()
        {
            equipmentSets[EnvironmentCategoryEnum.TROPICAL] = CreateEquipmentSet(EnvironmentCategoryEnum.TROPICAL);
            equipmentSets[EnvironmentCategoryEnum.FOREST] = CreateEquipmentSet(EnvironmentCategoryEnum.FOREST);
            equipmentSets[EnvironmentCategoryEnum.ARCTIC] = CreateEquipmentSet(EnvironmentCategoryEnum.ARCTIC);
        }

        /// <summary>
        /// Only parts whose category matches exactly go in, so ALL-category gear is never part of
        /// a set.
        /// </summary>
        private EquipmentSetVO CreateEquipmentSet(EnvironmentCategoryEnum environmentCategory)
        {
            // Only these three types get lists, so GetEquipmentTypeStats on a set works only for
            // ROD, REEL and LINE.
            var equipmentTypeParts = new Dictionary<EquipmentTypeEnum, List<EquipmentVO>>();

            equipmentTypeParts[EquipmentTypeEnum.ROD] = GetPartList(EquipmentTypeEnum.ROD, environmentCategory);
            equipmentTypeParts[EquipmentTypeEnum.REEL] = GetPartList(EquipmentTypeEnum.REEL, environmentCategory);
            equipmentTypeParts[EquipmentTypeEnum.LINE] = GetPartList(EquipmentTypeEnum.LINE, environmentCategory);

            // The lists hold the same EquipmentVO objects as EquipmentCollection, so a set's stats
            // follow later level changes.
            var equipmentSetVO = new EquipmentSetVO(environmentCategory, equipmentTypeParts);

            // A new set has no consumables yet, so here this always installs the default bait.
            CheckConsumables(equipmentSetVO);

            return equipmentSetVO;
        }

        /// <summary>
        /// Falls back to the default bait when the set has none or its bait's Amount is below 1,
        /// and bait that still has stock stays. The fallback is looked up by id, may itself have
        /// zero stock, and is null if that id is unknown.
        /// </summary>
        public void CheckConsumables(EquipmentSetVO equipmentSetVO)
        {
            EquipmentVO baitVO = equipmentSetVO.GetConsumableVO(EquipmentTypeEnum.BAIT);

            if (baitVO == null || baitVO.Amount < 1)
            {
                equipmentSetVO.Consumables[EquipmentTypeEnum.BAIT] = GetEquipment(BalancingValues.DEFAULT_BAIT);
            }
        }

        private List<EquipmentVO> GetPartList(EquipmentTypeEnum equipmentType, EnvironmentCategoryEnum environmentCategory)
        {
            // Returns a new list, which is empty if no item has this type and exact category.
            return EquipmentCollection.Values
                .Select(v => v)
                .Where(v => v.Definition.EquipmentType == equipmentType && v.Definition.EnvironmentCategory == environmentCategory)
                .ToList();
        }

        /// <summary>
        /// Returns null for an unknown id, since TryGetValue leaves the out value at its default.
        /// The callers below skip their work on null.
        /// </summary>
        public EquipmentVO GetEquipment(int id)
        {
            EquipmentVO result;
            EquipmentCollection.TryGetValue(id, out result);
            return result;
        }

        /// <summary>
        /// Adds amount as given. An unknown id is ignored, with no signal and no save.
        /// </summary>
        public void CollectCard(int id, int amount)
        {
            EquipmentVO equipmentVO = GetEquipment(id);
            if (equipmentVO != null)
            {
                equipmentVO.CollectionCard.CollectedCards += amount;
                equipmentUpdatedSignal.Fire(equipmentVO);
                PersistModel();
            }
        }

        /// <summary>
        /// Subtracts amount as given and handles an unknown id the same way as CollectCard.
        /// </summary>
        public void RemoveCard(int id, int amount)
        {
            EquipmentVO equipmentVO = GetEquipment(id);
            if (equipmentVO != null)
            {
                equipmentVO.CollectionCard.CollectedCards -= amount;
                equipmentUpdatedSignal.Fire(equipmentVO);
                PersistModel();
            }
        }

        /// <summary>
        /// Does nothing unless the item exists and its card reports CanBeUpgraded.
        /// </summary>
        public void UpgradeCard(int id)
        {
            EquipmentVO equipmentVO = GetEquipment(id);

            if (equipmentVO != null && equipmentVO.CollectionCard.CanBeUpgraded)
            {
                //we check if upgrade is possible before, so no need for additional checks
                equipmentVO.CollectionCard.CollectedCards -= equipmentVO.CollectionCard.CardCostForNextLevel;
                // The cost deducted above was read while the level was still the old one. For
                // example, 30 cards with a cost of 20 leaves 10 cards and raises level 1 to 2.
                equipmentVO.CollectionCard.Level.CurrentLevel++;


                equipmentUpdatedSignal.Fire(equipmentVO);
                PersistModel();
            }
        }

        /// <summary>
        /// A zero change returns before any signal or save, and items with IsUnlimited ignore every
        /// change.
        /// </summary>
        public void ChangeEquipmentAmount(int id, int changeValue)
        {
            if (changeValue == 0)
            {
                return;
            }

            EquipmentVO equipmentVO = GetEquipment(id);

            if (equipmentVO != null && !equipmentVO.Definition.IsUnlimited)
            {
                // Any nonzero change, even a negative one, lifts a level-0 card to level 1.
                if (equipmentVO.CollectionCard.Level.CurrentLevel == 0)
                {
                    equipmentVO.CollectionCard.Level.CurrentLevel = 1;
                }

                equipmentVO.Amount += changeValue;
                equipmentUpdatedSignal.Fire(equipmentVO);
                PersistModel();
            }
        }

        /// <summary>
        /// Unlike the sets, this also takes ALL-category gear, and needs an unlocked card plus
        /// stock or unlimited supply.
        /// </summary>
        public List<EquipmentVO> GetUsableEquipmentList(EquipmentTypeEnum equipmentType, EnvironmentCategoryEnum environmentCategory)
        {
            var equipmentList = EquipmentCollection.Values
                .Select(v => v)
                .Where(v =>
                    v.Definition.EquipmentType == equipmentType &&
                    v.FitsEnvironment(environmentCategory) &&
                    v.CollectionCard.IsUnlocked &&
                    v.IsAmoutAvailable())
                .ToList();

            return equipmentList;
        }

        /// <summary>
        /// Returns every item of the type, whatever its category, lock state or stock.
        /// </summary>
        public List<EquipmentVO> GetEquipmentList(EquipmentTypeEnum equipmentType)
        {
            var equipmentList = EquipmentCollection.Values
                .Select(v => v)
                .Where(v => v.Definition.EquipmentType == equipmentType)
                .ToList();

            return equipmentList;
        }

        public List<EquipmentVO> GetEquipmentList(EquipmentTypeEnum equipmentType, RarityEnum rarity)
        {
            var equipmentList = EquipmentCollection.Values
                .Select(v => v)
                .Where(v => v.Definition.EquipmentType == equipmentType && v.Definition.Rarity == rarity)
                .ToList();

            return equipmentList;
        }

        /// <summary>
        /// Uses FitsEnvironment, so ALL-category items are included alongside the exact category.
        /// </summary>
        public List<EquipmentVO> GetEquipmentList(EquipmentTypeEnum equipmentType, RarityEnum rarity, EnvironmentCategoryEnum environmentCategory)
        {
            var equipmentList = EquipmentCollection.Values
                .Select(v => v)
                .Where(v =>
                    v.Definition.EquipmentType == equipmentType &&
                    v.Definition.Rarity == rarity &&
                    v.FitsEnvironment(environmentCategory)
                )
                .ToList();

            return equipmentList;
        }

        /// <summary>
        /// Exact category match, so ALL-category gear is left out here unlike the overload above.
        /// </summary>
        public List<EquipmentVO> GetEquipmentListForExplicitEnvironment(EquipmentTypeEnum equipmentType, RarityEnum rarity, EnvironmentCategoryEnum environmentCategory)
        {
            var equipmentList = EquipmentCollection.Values
                .Select(v => v)
                .Where(v =>
                    v.Definition.EquipmentType == equipmentType &&
                    v.Definition.Rarity == rarity &&
                    v.Definition.EnvironmentCategory == environmentCategory
                )
                .ToList();

            return equipmentList;
        }

        /// <summary>
        /// Builds a new list on each call, in dictionary enumeration order. The set objects in it
        /// are the live, shared ones.
        /// </summary>
        public List<EquipmentSetVO> GetAllEquipmentSets()
        {
            return equipmentSets.Values
                .Select(v => v)
                .ToList();
        }

        /// <summary>
        /// Same as above, keeping only sets whose IsUnlocked flag is set.
        /// </summary>
        public List<EquipmentSetVO> GetAllUnlockedEquipmentSets()
        {
            var equipmentSetVos = equipmentSets.Values
                .Select(v => v)
                .Where(v => v.IsUnlocked)
                .ToList();

            return equipmentSetVos;
        }

        /// <summary>
        /// Throws KeyNotFoundException for a category without a set.
        /// </summary>
        public EquipmentSetVO GetEquipmentSetForEnvironment(EnvironmentCategoryEnum environmentCategory)
        {
            return equipmentSets[environmentCategory];
        }

        /// <summary>
        /// Fires the signal and saves even when the set was already unlocked.
        /// </summary>
        public void UnlockEquipmentSet(EnvironmentCategoryEnum environmentCategory)
        {
            EquipmentSetVO equipmentSetVO = equipmentSets[environmentCategory];
            equipmentSetVO.IsUnlocked = true;
            equipmentSetUpdatedSignal.Fire(equipmentSetVO);
            PersistModel();
        }

        /// <summary>
        /// Applies saved state to objects built by InitDefinitions, so it must run after that.
        /// Saved ids or category keys with no matching object are skipped, and items missing from
        /// the save keep their initial level, cards and amount.
        /// </summary>
        public override void FillFromPO(EquipmentServicePO po)
        {
            foreach (EquipmentPO equipmentPO in po.EquipmentCollection)
            {
                EquipmentVO equipmentVO;
                EquipmentCollection.TryGetValue(equipmentPO.Id, out equipmentVO);

                if (equipmentVO != null)
                {
                    equipmentVO.FillFromPO(equipmentPO);
                }
            }


            foreach (KeyValuePair<int, EquipmentSetPO> kv in po.EquipmentSets)
            {
                // GetPO wrote these keys as the enum's integer value.
                EnvironmentCategoryEnum category = (EnvironmentCategoryEnum) kv.Key;

                EquipmentSetVO vo;
                equipmentSets.TryGetValue(category, out vo);

                if (vo != null)
                {
                    vo.FillFromPO(kv.Value);
                }
            }
        }

        /// <summary>
        /// Needs the TROPICAL set from InitDefinitions. Start bait goes through
        /// ChangeEquipmentAmount, so it fires a signal, saves, and has no effect if the bait is
        /// unlimited or its id is unknown.
        /// </summary>
        public override void FillWithDefaults()
        {
            equipmentSets[EnvironmentCategoryEnum.TROPICAL].IsUnlocked = true;

            if (BalancingValues.START_BAIT_AMOUNT > 0)
            {
                ChangeEquipmentAmount(BalancingValues.START_BAIT, BalancingValues.START_BAIT_AMOUNT);
            }
        }

        /// <summary>
        /// Only items whose card is unlocked are written, and the others fall back to their
        /// InitDefinitions state on load. Every set is written, keyed by its category's integer
        /// value.
        /// </summary>
        public override EquipmentServicePO GetPO()
        {
            var po = new EquipmentServicePO();

            foreach (EquipmentVO equipmentVO in EquipmentCollection.Values)
            {
                if (equipmentVO.CollectionCard.IsUnlocked)
                {
                    po.EquipmentCollection.Add(equipmentVO.GetPO());
                }
            }

            foreach (KeyValuePair<EnvironmentCategoryEnum, EquipmentSetVO> kv in equipmentSets)
            {
                po.EquipmentSets[(int) kv.Key] = kv.Value.GetPO();
            }

            return po;
        }
    }
}
