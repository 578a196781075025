/*
 * Keeps the runtime state of every fishing spot and its fishgrounds, built from static spot
 * definitions and then overlaid with saved progress. InitDefinitions must run first: it creates
 * one SpotVO per definition and one FishgroundVO per fishground entry, unlocks the first spot in
 * BalancingValues.SpotOrder and subscribes to finished timers. FillFromPO then looks up each saved
 * spot by id, so it depends on those entries already existing. Spot and fishground change handlers
 * persist the whole model and fire the matching update signals. Finished timers, and at startup
 * timers that no longer exist, move fishgrounds from FISHING to COLLECT_REWARD and from RECOVERING
 * to FREE, while the queries walk SpotOrder to find the current, next or locked spot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using Briletec.Definition;
using Briletec.Persistence;
using ModestTree;

namespace Briletec
{
    public class SpotService : PersistentModel<SpotServicePO>
    {
        [Inject] PlayerService playerService;
        [Inject] TimerService timerService;
        [Inject] TimerFinishedSignal timerFinishedSignal;
        [Inject] QuestService questService;
        [Inject] SpotUpdatedSignal spotUpdatedSignal;
        [Inject] FishgroundUpdatedSignal fishgroundUpdatedSignal;

        /// <summary>
        /// Keyed by SpotDefinition.Id and filled only by InitDefinitions; the shown code never
        /// removes entries.
        /// </summary>
        public readonly Dictionary<int, SpotVO> Spots = new Dictionary<int, SpotVO>();

        /// <summary>
        /// Summed per spot in InitDefinitions, so a fish listed in two spots is counted twice.
        /// </summary>
        public int TotalDifferentFishToCatch { get; private set; }
        /// <summary>
        /// Computed on every read from the distinct fish ids each spot has recorded, so loads and
        /// catches are reflected without extra bookkeeping.
        /// </summary>
        public int TotalDifferentFishCaught { get {return Spots.Values.Sum(spotVO => spotVO.DifferentFishCaught);}}
        public int TotalFishGroundCount { get; private set; }
        public int UnlockedFishgrounds { get { return Spots.Values.Sum(spotVO => spotVO.GetUnlockedFishgrounds().Count); } }

        public void InitDefinitions(SpotDefinitionList spotDefinitionList)
        {
            // Dictionary.Add throws on a duplicate spot id, so definition ids must be unique and
            // this method can run only once.
            foreach (var spotDefinition in spotDefinitionList.SpotDefinition)
            {
                SpotVO spotVO = new SpotVO(spotDefinition);
                // Each list position becomes a fishground whose Id is that index, which is also
                // its position in FishgroundList and part of its TimerId.
                for (int i = 0; i < spotDefinition.Fishgrounds.IdList.Count; i++)
                {
                    // A new fishground keeps the enum's default state unless its definition entry
                    // is 1.
                    FishgroundVO fishgroundVO = new FishgroundVO(i, spotDefinition.Id);
                    if (spotDefinition.Fishgrounds.IdList[i] == 1)//definition id to fishgroundstatus: 0 = locked, 1 = free
                    {
                        fishgroundVO.FishgroundState = FishgroundStateEnum.FREE;
                    }
                    // Subscribing here links each fishground to OnFishgroundUpdated, which
                    // persists the model and also re-announces the parent spot.
                    fishgroundVO.ValuesUpdated += OnFishgroundUpdated;
                    spotVO.FishgroundList.Add(fishgroundVO);
                }
                spotVO.ValuesUpdated += OnSpotUpdated;
                Spots.Add(spotDefinition.Id, spotVO);
                TotalDifferentFishToCatch += spotVO.DifferentFishInSpot;
                TotalFishGroundCount += spotVO.FishgroundList.Count;
            }

            // The first id in SpotOrder must exist among the definitions or this lookup throws;
            // that spot starts unlocked even before any saved data is loaded.
            SpotVO firstSpot = Spots[BalancingValues.SpotOrder[0]];
            firstSpot.UnlockSpot();

            // Every finished timer is routed to CheckFishgroundTimer, which ignores ids that match
            // no unlocked fishground.
            timerFinishedSignal.Listen(OnTimerFinished);
        }

        private void OnSpotUpdated(SpotVO spotVO)
        {
            PersistModel();
            spotUpdatedSignal.Fire(spotVO);
        }

        private void OnFishgroundUpdated(FishgroundVO fishgroundVO)
        {
            // Persists before signalling; a fishground change also fires spotUpdatedSignal for its
            // parent, found through ParentSpotId.
            PersistModel();
            fishgroundUpdatedSignal.Fire(fishgroundVO);
            SpotVO spotVO = GetSpot(fishgroundVO.ParentSpotId);
            spotUpdatedSignal.Fire(spotVO);
        }

        private void OnTimerFinished(TimerVO timerVO)
        {
            CheckFishgroundTimer(timerVO);
        }

        public SpotVO GetSpot(int id)
        {
            // Throws KeyNotFoundException for an id absent from the definitions rather than
            // returning null.
            return Spots[id];
        }

        public SpotVO GetCurrentSpot()
        {
            // Walks SpotOrder backward and returns the last unlocked spot: with order 3,5,7 and
            // spots 3 and 5 unlocked it returns 5. If none is unlocked it falls back to the first
            // spot.
            for (int i = BalancingValues.SpotOrder.Length - 1; i >= 0; i--)
            {
                SpotVO spotVO = Spots[BalancingValues.SpotOrder[i]];
                if (spotVO.IsUnlocked)
                {
                    return spotVO;
                }
            }
            return Spots[BalancingValues.SpotOrder[0]];
        }

        public SpotVO GetNextSpot(int id)
        {
            SpotVO current = null;
            // The loop stops one short of the end because the last spot has no successor: with
            // order 3,5,7, id 5 gives spot 7, while id 7 or an id not in the order gives null.
            for (int i = 0; i < BalancingValues.SpotOrder.Length - 1; i++)
            {
                int currentId = BalancingValues.SpotOrder[i];
                if (currentId == id)
                {
                    current = GetSpot(BalancingValues.SpotOrder[i + 1]);
                }
            }
            return current;
        }

        public SpotVO GetNextLockedSpot()
        {
            SpotVO lockedSpot = null;
            // Null is returned only when every spot in SpotOrder is unlocked.
            for (int i = 0; i < BalancingValues.SpotOrder.Length; i++)
            {
                int id = BalancingValues.SpotOrder[i];

                if (!Spots[id].IsUnlocked)
                {
                    lockedSpot = Spots[id];
                    break;
                }
            }
            return lockedSpot;
        }

        public SpotVO GetLastUnlockedSpotForFishId(int fishId)
        {
            // Searches from the end of SpotOrder, so the latest unlocked spot that lists the fish
            // wins; null when no unlocked spot lists it.
            for (int i = BalancingValues.SpotOrder.Length - 1; i >= 0; i--)
            {
                var spotVO = Spots[BalancingValues.SpotOrder[i]];

                if (spotVO.IsUnlocked && spotVO.Definition.FishInSpot.IdList.Contains(fishId))
                {
                    return spotVO;
                }
            }
            return null;
        }

        public List<SpotVO> GetUnlockedSpots(int plusNextLockedSpots = 0)
        {
            List<SpotVO> list = new List<SpotVO>();
            int lockCount = 0;
            var spotIds = BalancingValues.SpotOrder;
            // Keeps SpotOrder's sequence and adds the first plusNextLockedSpots locked spots met
            // anywhere in it: with order A unlocked, B locked, C unlocked, D locked and one extra,
            // the result is A, B, C. Spots absent from SpotOrder are never returned.
            foreach (int spotId in spotIds)
            {
                SpotVO spotVO = Spots[spotId];
                if (spotVO.IsUnlocked)
                {
                    list.Add(spotVO);
                }
                else if (lockCount < plusNextLockedSpots)
                {
                    list.Add(spotVO);
                    lockCount++;
                }
            }
            return list;
        }

        public List<int> GetAllUnlockedFishIds()
        {
            List<int> result = new List<int>();
            List<SpotVO> unlockedSpots = GetUnlockedSpots(0);
            for (int i = 0; i < unlockedSpots.Count; i++)
            {
                // Ids are appended spot by spot without removing duplicates, so a fish found in
                // two unlocked spots appears twice.
                result.AddRange(unlockedSpots[i].Definition.FishInSpot.IdList);
            }
            return result;
        }

        public bool IsEnvironmentUnlocked(EnvironmentCategoryEnum environmentCategory)
        {
            List<SpotVO> unlockedSpots = GetUnlockedSpots();
            int hits = unlockedSpots.Count(i => i.Definition.EnvironmentCategory == environmentCategory);

            return hits > 0;
        }

        public List<bool> GetUnlockedEnvironments(int plusLockedAmonnt = 0)
        {
            // Index 0 is set true up front whatever is unlocked; every other entry starts false.
            List<bool> unlockedEnvironments = new List<bool>(){true};
            // One slot per enum name, indexed below by each category's integer value, so
            // categories must be numbered from 0 without gaps.
            int amount = Enum.GetNames(typeof(EnvironmentCategoryEnum)).Length;
            for (int i = 1; i < amount; i++)
            {
                unlockedEnvironments.Add(false);
            }

            // Locked spots pulled in through plusLockedAmonnt mark their environments true as
            // well.
            List<SpotVO> unlockedSpots = GetUnlockedSpots(plusLockedAmonnt);

            foreach (var spotVO in unlockedSpots)
            {
                EnvironmentCategoryEnum category = spotVO.Definition.EnvironmentCategory;
                unlockedEnvironments[(int)category] = true;
            }

            return unlockedEnvironments;
        }

        public List<FishgroundVO> GetUnlockedFishgrounds()
        {
            List<FishgroundVO> result = new List<FishgroundVO>();
            // Iterates Spots.Values rather than SpotOrder, so results follow dictionary order; a
            // fishground counts as unlocked in any state other than LOCKED.
            Spots.Values.ForEach(spotVO=>
            {
                result.AddRange(spotVO.GetUnlockedFishgrounds());
            });
            return result;
        }

        public List<FishgroundVO> GetFreeFishgrounds()
        {
            List<FishgroundVO> result = new List<FishgroundVO>();
            Spots.Values.ForEach(spotVO=>
            {
                result.AddRange(spotVO.GetFreeFishgrounds());
            });
            return result;
        }

        private void CheckFishgroundTimer(TimerVO timerVO)
        {
            List<FishgroundVO> fishgroundVOs = GetUnlockedFishgrounds();
            // Matches the finished timer against each unlocked fishground's TimerId; locked
            // fishgrounds are not considered, and states other than FISHING and RECOVERING are
            // left as they are.
            foreach (FishgroundVO fishgroundVO in fishgroundVOs)
            {
                if (fishgroundVO.TimerId == timerVO.TimerId)
                {
                    switch (fishgroundVO.FishgroundState)
                    {
                        case FishgroundStateEnum.FISHING:
                            // Assigning through the property calls ValuesChanged, unlike
                            // FillFromPO, which writes the field directly.
                            fishgroundVO.FishgroundState = FishgroundStateEnum.COLLECT_REWARD;
                            break;
                        case FishgroundStateEnum.RECOVERING:
                            fishgroundVO.FishgroundState = FishgroundStateEnum.FREE;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves unlocked, non-FREE fishgrounds whose timer the timer service no longer returns,
        /// applying the same transitions as CheckFishgroundTimer.
        /// </summary>
        public void InitialFishgroundCheck()
        {
            List<FishgroundVO> fishgroundVOs = GetUnlockedFishgrounds();
            foreach (FishgroundVO fishgroundVO in fishgroundVOs)
            {
                if (fishgroundVO.FishgroundState != FishgroundStateEnum.FREE)
                {
                    CheckInitialFishground(fishgroundVO);
                }
            }
        }

        private void CheckInitialFishground(FishgroundVO fishgroundVO)
        {
            TimerVO timer = timerService.GetTimer(fishgroundVO.TimerId);
            // When the timer is still returned nothing changes here; COLLECT_REWARD and other
            // states also stay as they are.
            if (timer == null)
            {
                switch (fishgroundVO.FishgroundState)
                {
                    case FishgroundStateEnum.FISHING:
                        fishgroundVO.FishgroundState = FishgroundStateEnum.COLLECT_REWARD;
                        break;
                    case FishgroundStateEnum.RECOVERING:
                        fishgroundVO.FishgroundState = FishgroundStateEnum.FREE;
                        break;
                }
            }
        }

        public int GetSkipHcCostFishground(float totalMinutes)
        {
            // Players below level 2 skip for free; otherwise the per-minute cost is multiplied by
            // the minutes and rounded to the nearest int, so fractional minutes are priced
            // proportionally before rounding.
            return playerService.IsBelowLevel2() ? 0 : Mathf.RoundToInt(BalancingValues.SHIP_SKIP_HC_COST_PER_MINUTE * totalMinutes);
        }

        public bool CanBossFishSpawn(SpotVO spotVO)
        {
            // QuestProgressForBossFish is a percentage divided by 100 to compare with the
            // completion rate as a fraction: 40 becomes 0.4, so a rate of 0.4 or more allows the
            // boss fish.
            return questService.GetCompleteionRateForSpot(spotVO) >= (spotVO.Definition.QuestProgressForBossFish / 100f);
        }

        #region PersistenceI
        public override void FillFromPO(SpotServicePO po)
        {
            // Every saved spot id must exist in Spots, so InitDefinitions has to run first; spots
            // missing from the PO keep their definition defaults, including the first spot's
            // unlock.
            foreach (var item in po.Spots)
            {
                SpotVO spotVO = Spots[item.Key];
                spotVO.FillFromPO(item.Value);
            }
        }

        public override SpotServicePO GetPO()
        {
            SpotServicePO po = new SpotServicePO();
            foreach (var item in Spots.Values)
            {
                // Only unlocked spots are written, so locked spots' counters and fishground states
                // are not saved and come back from the definitions on the next load.
                if (!item.IsUnlocked) {continue;}
                po.Spots.Add(item.Definition.Id, item.GetPO());
            }
            return po;
        }
        #endregion

    }
    #region FishgroundVO
    /// <summary>
    /// One fishground of a spot, identified by its index in the parent's FishgroundList plus
    /// ParentSpotId; only the state goes through a notifying property, while ShipId and
    /// CollectTimeInSeconds are plain fields.
    /// </summary>
    public class FishgroundVO : ObservableVO<FishgroundVO>
    {
        public int Id;
        public int ParentSpotId;
        private FishgroundStateEnum fishgroundState;
        public int ShipId;
        public int CollectTimeInSeconds;

        public FishgroundVO(int id, int parentSpotId)
        {
            this.Id = id;
            ParentSpotId = parentSpotId;
        }

        public FishgroundStateEnum FishgroundState
        {
            get { return fishgroundState; }
            set
            {
                // Notifies on every assignment, even when the value is unchanged.
                fishgroundState = value;
                ValuesChanged();
            }
        }

        public string TimerId
        {
            // Built from spot and index, so spot 4, fishground 2 gives "fishground_4_2";
            // CheckFishgroundTimer and CheckInitialFishground match fishgrounds by this string.
            get { return "fishground_" + ParentSpotId + "_" + Id; }
        }

        #region PersistenceI

        public void FillFromPO(FishgroundPO po)
        {
            // Writes the backing field so loading does not call ValuesChanged; the saved int is
            // cast straight back to the enum.
            fishgroundState = (FishgroundStateEnum)po.FishgroundState;
            ShipId = po.ShipId;
            CollectTimeInSeconds = po.CollectTimeInSeconds;
        }

        public FishgroundPO GetPO()
        {
            FishgroundPO po = new FishgroundPO()
            {
                FishgroundState = (int) fishgroundState,
                ShipId = ShipId,
                CollectTimeInSeconds = CollectTimeInSeconds
            };
            return po;
        }

        #endregion
    }
    #endregion
            
    #region SpotVO
    /// <summary>
    /// Per-spot progress: unlock flags, catch tallies by fish id, rarity and size, ship and play
    /// counters, and the spot's fishgrounds; each mutator updates its value and then calls
    /// ValuesChanged.
    /// </summary>
    public class SpotVO : ObservableVO<SpotVO>
    {
        public readonly SpotDefinition Definition;
        public readonly List<FishgroundVO> FishgroundList = new List<FishgroundVO>();

        public Dictionary<int, int> CaughtFish = new Dictionary<int, int>();
        public Dictionary<RarityEnum, int> CaughtFishRarity = new Dictionary<RarityEnum, int>();
        public Dictionary<FishSizeCategoryEnum, int> CaughtFishSize = new Dictionary<FishSizeCategoryEnum, int>();

        private int triesLeftBeforeBossFishSpawn;

        public SpotVO(SpotDefinition definition)
        {
            Definition = definition;

            // Spots whose definition needs no box before unlocking start with the box already
            // marked collected.
            UnlockBoxCollected = definition.BoxBeforeUnlock == 0;
        }

        public bool UnlockBoxCollected { get; private set; }

        public bool IsUnlocked { get; private set; }

        public int ScCollected { get; private set; }

        /// <summary>
        /// SHIP COUNTER
        /// </summary>
        public int ShipSentCount { get; private set; }
        public int ShipCollectCount { get; private set; }
        public int ShipFishCount { get; private set; }
        public int ShipEquipmentCount { get; private set; }

        public int PlayCounter { get; private set; }

        public int XpCounter { get; private set; }

        public int TriesLeftBeforeBossFishSpawn
        {
	        get { return triesLeftBeforeBossFishSpawn; }
	        set
            {
                // Equal values return early so no change notification is sent, unlike
                // FishgroundState.
                if (triesLeftBeforeBossFishSpawn == value) 
                {return;}

                triesLeftBeforeBossFishSpawn = value;
                ValuesChanged();
            }
        }


        public void CountPlay()
        {
            PlayCounter++;
            ValuesChanged();
        }

        public void CountCatch(int id, RarityEnum rarityEnum, FishSizeCategoryEnum fishSizeCategoryEnum)
        {
            // One catch adds to all three tallies, so the per-id, per-rarity and per-size totals
            // move together.
            DictionaryHelper.CountToDictionary<int>(CaughtFish, id, 1);
            DictionaryHelper.CountToDictionary<RarityEnum>(CaughtFishRarity, rarityEnum, 1);
            DictionaryHelper.CountToDictionary<FishSizeCategoryEnum>(CaughtFishSize, fishSizeCategoryEnum, 1);
            ValuesChanged();
        }

        public void CountSC(int amount)
        {
            ScCollected += amount;
            ValuesChanged();
        }

        public void CountXp(int amount)
        {
            XpCounter += amount;
            ValuesChanged();
        }

        public void CountShipSend()
        {
            ShipSentCount++;
            ValuesChanged();
        }

        public void CountFishFromShip(ShipRewardVO shipRewardVO)
        {
            ShipCollectCount++;
            ShipFishCount += shipRewardVO.FishCount;
            ShipEquipmentCount += shipRewardVO.EquipmentCount;
            ValuesChanged();
        }

        public void CollectBox()
        {
            UnlockBoxCollected = true;
            ValuesChanged();
        }

        public void UnlockSpot()
        {
            IsUnlocked = true;
            ValuesChanged();
        }

        public void UnlockFishground(int id)
        {
            // id is the list index and an out-of-range id throws; fishgrounds already past LOCKED
            // are left untouched.
            var pg = FishgroundList[id];
            if (pg.FishgroundState == FishgroundStateEnum.LOCKED)
            {
                pg.FishgroundState = FishgroundStateEnum.FREE;
            }
        }

        public int DifferentFishInSpot
        {
            get {return Definition.FishInSpot.IdList.Count;}
        }

        public int DifferentFishCaught
        {
            // Counts distinct keys, meaning different fish ids ever recorded, not the number of
            // catches.
            get {return CaughtFish.Count;}
        }

        public bool AllFishInSpotCaught
        {
            // Compares counts only, not which ids were caught.
            get {return DifferentFishInSpot == DifferentFishCaught;}
        }

        public int FishCaughtCount()
        {
            return CaughtFish.Sum(x => x.Value);
        }

        public int FishCaughtCount(int id)
        {
            int count;
            CaughtFish.TryGetValue(id, out count);
            return count;
        }

        public int FishCaughtCount(RarityEnum rarity)
        {
            // Sums every rarity whose enum value is at least the given one, following the enum's
            // underlying order; rarities never recorded add 0 through TryGetValue.
            var allRarityOptions = Enum.GetValues(typeof(RarityEnum)).Cast<RarityEnum>().ToList();
            int ammount = 0;
            foreach (var rarityOption in allRarityOptions)
            {
                if (rarityOption >= rarity)
                {
                    int count;
                    CaughtFishRarity.TryGetValue(rarityOption, out count);
                    ammount += count;
                }
            }
            return ammount;
        }

        public int FishCaughtCount(FishSizeCategoryEnum sizeCategory)
        {
            // Same at-or-above summing as the rarity overload, over size categories.
            var allSizeCatOptions = Enum.GetValues(typeof(FishSizeCategoryEnum)).Cast<FishSizeCategoryEnum>().ToList();
            int ammount = 0;
            foreach (var sizeCatOption in allSizeCatOptions)
            {
                if (sizeCatOption >= sizeCategory)
                {
                    int count;
                    CaughtFishSize.TryGetValue(sizeCatOption, out count);
                    ammount += count;
                }
            }
            return ammount;
        }

        public List<int> GetCaughtFishIds()
        {
            List<int> result = new List<int>();
            CaughtFish.ForEach(k =>
            {
                result.Add(k.Key);
            });
            return result;
        }

        public bool IsImpossibleFish(int id)
        {
            return Definition.ImpossibleFish.IdList.Contains(id);
        }

        public bool IsBossFishCaught()
        {
            // FishCaughtCount returns 0 for ids never caught, since TryGetValue leaves count at 0.
            return FishCaughtCount(Definition.BossFishId) > 0;
        }

        public List<FishgroundVO> GetUnlockedFishgrounds()
        {
            return FishgroundList.FindAll(f => f.FishgroundState != FishgroundStateEnum.LOCKED);
        }

        public List<FishgroundVO> GetFreeFishgrounds()
        {
            return FishgroundList.FindAll(f => f.FishgroundState == FishgroundStateEnum.FREE);
        }

        public FishgroundVO GetFishground(int fishgroundId)
        {
            return FishgroundList[fishgroundId];
        }

        #region PersistenceI
        public void FillFromPO(SpotPO po)
        {
            // Copies the saved dictionaries, so later counting changes this spot's own instances
            // rather than the PO's.
            CaughtFish = new Dictionary<int, int>(po.CaughtFish);
            CaughtFishRarity = new Dictionary<RarityEnum, int>(po.CaughtFishRarity);
            CaughtFishSize = new Dictionary<FishSizeCategoryEnum, int>(po.CaughtFishSize);

            ShipSentCount = po.ShipSentCount;
            ShipCollectCount = po.ShipCollectCount;
            ShipFishCount = po.ShipFishCount;
            ShipEquipmentCount = po.ShipEquipmentCount;

            ScCollected = po.ScCollected;
            PlayCounter = po.PlayCounter;
            XpCounter = po.XpCounter;
            IsUnlocked = po.IsUnlocked;

            UnlockBoxCollected = po.UnlockBoxCollected;

            // Writing the field skips the setter's notification during loading.
            triesLeftBeforeBossFishSpawn = po.TriesLeftBeforeBossFishSpawn;

            for (int i = 0; i < po.Fishgrounds.Count; i++)
            {
                // Fishgrounds are restored by position; saved entries beyond the current
                // definition's count are dropped, and extra definition fishgrounds keep their
                // initial state.
                if (i >= FishgroundList.Count) {continue;}
                FishgroundList[i].FillFromPO(po.Fishgrounds[i]);
            }


        }

        public SpotPO GetPO()
        {
            SpotPO po = new SpotPO()
            {
                CaughtFish = CaughtFish,
                CaughtFishRarity = CaughtFishRarity,
                CaughtFishSize = CaughtFishSize,
                ShipSentCount = ShipSentCount,
                ShipCollectCount = ShipCollectCount,
                ShipFishCount = ShipFishCount,
                ShipEquipmentCount = ShipEquipmentCount,
                ScCollected = ScCollected,
                PlayCounter = PlayCounter,
                XpCounter = XpCounter,
                IsUnlocked = IsUnlocked,
                UnlockBoxCollected = UnlockBoxCollected,
                TriesLeftBeforeBossFishSpawn = triesLeftBeforeBossFishSpawn
            };

            // Fishgrounds are written in list order, which FillFromPO relies on to restore them by
            // index.
            foreach (var fishgroundVO in FishgroundList)
            {
                po.Fishgrounds.Add(fishgroundVO.GetPO());
            }

            return po;
        }
        #endregion

    }
    #endregion
}
