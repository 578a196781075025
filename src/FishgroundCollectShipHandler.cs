/*
 * Collects the reward of a ship whose fishground has finished fishing. Fish and equipment cards
 * are drawn at random in proportion to the fishing time and the ship's hourly rates. The drawn
 * cards are credited to the fish and equipment services, and the total count of each kind is
 * tallied on the reward. The parent spot and timed quests are then told about the reward. Finally
 * the fishground enters recovery on a new timer and the reward popup opens. Rarities come from the
 * spot's distribution with zero weight for every rarity not yet caught in that spot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class FishgroundCollectShipHandler
    {
        [Inject]
        private TimerService timerService;
        [Inject]
        private SpotService spotService;
        [Inject]
        private ShipService shipService;
        [Inject]
        private FishService fishService;
        [Inject]
        private EquipmentService equipmentService;
        [Inject]
        private OpenPopupSignal openPopupSignal;
        [Inject]
        private TimedQuestObserverService timedQuestObserverService;
        [Inject]
        private TrackingService trackingService;

        public void Execute(FishgroundVO fishgroundVO)
        {
            // Only the COLLECT_REWARD state is handled, and the state becomes RECOVERING further
            // down, so a second call for the same trip does nothing.
            if (fishgroundVO.FishgroundState != FishgroundStateEnum.COLLECT_REWARD)
            {
                return;
            }

            ShipRewardVO shipRewardVO = GenerateCatchResult(fishgroundVO);
            // The ship id is copied onto the reward before it is cleared on the fishground below.
            shipRewardVO.ShipId = fishgroundVO.ShipId;

            foreach(KeyValuePair<IItem, int> kvp in shipRewardVO.Items)
            {
                if (kvp.Key is FishVO)
                {
                    fishService.CollectCard(kvp.Key.ItemId, kvp.Value);
                    // Counts add card quantities rather than distinct items: two cards of one fish
                    // and one of another give a FishCount of 3.
                    shipRewardVO.FishCount += kvp.Value;
                }
                else if (kvp.Key is EquipmentVO)
                {
                    equipmentService.CollectCard(kvp.Key.ItemId, kvp.Value);
                    shipRewardVO.EquipmentCount += kvp.Value;
                }
            }

            spotService.GetSpot(fishgroundVO.ParentSpotId).CountFishFromShip(shipRewardVO);

            timedQuestObserverService.OnShipCollect(shipRewardVO);

            // The recovery timer reuses the fishground's timer id, and the ship id and collect
            // time are zeroed because this trip's reward has been taken.
            timerService.AddTimer(fishgroundVO.TimerId, BalancingValues.FISHGROUND_RECOVERING_TIME_IN_SECONDS, false);
            fishgroundVO.ShipId = 0;
            fishgroundVO.CollectTimeInSeconds = 0;
            fishgroundVO.FishgroundState = FishgroundStateEnum.RECOVERING;

            openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.CollectShipRewardPopup, new CollectShipRewardPopupProperties(shipRewardVO)));

            trackingService.TrackShipCollect(fishgroundVO.ParentSpotId);
        }

        private ShipRewardVO GenerateCatchResult(FishgroundVO fishgroundVO)
        {
            ShipRewardVO shipRewardVO = new ShipRewardVO();

            System.Random random = new System.Random();

            ShipVO shipVO = shipService.GetShip(fishgroundVO.ShipId);

            // fish generation

            SpotVO spotVO = spotService.GetSpot(fishgroundVO.ParentSpotId);
            // Only fish whose collection card is unlocked can be drawn; if none are, no fish are
            // generated.
            List <FishVO> fishInSpotList = fishService.GetFishList(spotVO.Definition.FishInSpot.IdList).FindAll(f => f.CollectionCard.IsUnlocked);
            if (fishInSpotList.Count > 0)
            {
                // Counts scale with the collect time in hours: 5400 seconds at 4 fish per hour is
                // 1.5 × 4 = 6 fish, and 2700 seconds gives 3.
                int fishCount = Mathf.RoundToInt((fishgroundVO.CollectTimeInSeconds / 3600f) * shipVO.FishPerHour);
                for (int i = 0; i < fishCount; i++)
                {
                    List<int> probabilityPerRarity = RemoveLockedRarities(spotVO.Definition.FishRarityDistribution.IdList, spotVO);
                    // The weighted draw is cast to RarityEnum, and weight positions line up with
                    // rarity values as in RemoveLockedRarities.
                    RarityEnum rarity = (RarityEnum)RandomHelper.WeightedRandom(random, probabilityPerRarity);
                    List<FishVO> filteredFishList = fishInSpotList.FindAll(f => f.Definition.Rarity == rarity);
                    // random.Next excludes its upper bound, so the pick is uniform over unlocked
                    // fish of the drawn rarity.
                    FishVO fishVO = filteredFishList[random.Next(0, filteredFishList.Count)];
                    shipRewardVO.AddItem(fishVO);
                }
            }

            // equipment generation

            List<EquipmentVO> equipmentFilteredByEnvironment =
                equipmentService.EquipmentCollection.Values
                    .Select(v => v)
                    .Where(v => v.Definition.EnvironmentCategory == spotVO.Definition.EnvironmentCategory && v.Definition.CanDrop)
                    .ToList();


            // Equipment uses the same hourly scaling with the ship's EquipmentPerHour. Its rarity
            // comes from the spot's fish rarity distribution with the same uncaught rarities
            // zeroed, and the pick is among droppable equipment of the spot's environment.
            int equipmentCount = Mathf.RoundToInt((fishgroundVO.CollectTimeInSeconds / 3600f) * shipVO.EquipmentPerHour);
            for (int i = 0; i < equipmentCount; i++)
            {
                List<int> probabilityPerRarity = RemoveLockedRarities(spotVO.Definition.FishRarityDistribution.IdList, spotVO);
                RarityEnum rarity = (RarityEnum)RandomHelper.WeightedRandom(random, probabilityPerRarity);
                List<EquipmentVO> filteredEquipmentList = equipmentFilteredByEnvironment.FindAll(f => f.Definition.Rarity == rarity);
                EquipmentVO equipmentVO = filteredEquipmentList[random.Next(0, filteredEquipmentList.Count)];
                shipRewardVO.AddItem(equipmentVO);
            }
            return shipRewardVO;
        }

        /// <summary>
        /// Zeroes each weight whose rarity has no catch in the spot: weights [50, 30, 15, 5] with
        /// only rarities 0 and 1 caught become [50, 30, 0, 0]. The weight list must not be longer
        /// than RarityEnum has names, because positions index the flag list.
        /// </summary>
        private List<int> RemoveLockedRarities(List<int> idList, SpotVO spotVO)
        {
            List<bool> uniqueRaritiesInSpot = GetUnlockedRaritiesInSpot(spotVO);
            List<int> result = new List<int>();
            for (int i = 0; i < idList.Count; i++)
            {
                result.Add(uniqueRaritiesInSpot[i] ? idList[i] : 0);
            }
            return result;
        }

        /// <summary>
        /// Builds one false flag per RarityEnum name, then sets the flag at each caught fish's
        /// rarity value. Rarity values must therefore lie below the number of names.
        /// </summary>
        private List<bool> GetUnlockedRaritiesInSpot(SpotVO spotVO)
        {
            List<bool> result = new List<bool>();
            int rarityEnumCount = Enum.GetNames(typeof(RarityEnum)).Length;
            for (int i = 0; i < rarityEnumCount; i++)
            {
                result.Add(false);
            }

            List<int> caughtFishInSpotIds = spotVO.GetCaughtFishIds();
            foreach (int caughtFishId in caughtFishInSpotIds)
            {
                result[(int)fishService.GetFish(caughtFishId).Definition.Rarity] = true;
            }

            return result;
        }
    }
}
