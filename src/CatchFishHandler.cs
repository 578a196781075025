/*
 * Applies the outcome of a fish fight. The fish item is marked with the result. On success the
 * catch is recorded, SC and XP rewards scaled by the item's boosts are added, and spot statistics
 * are updated. For the spot's boss fish, it also rerolls the boss spawn countdown and unlocks the
 * next spot. Every catch, won or lost, is counted on the player and tracked with booster usage.
 * The catch mode is reset unless this is a retry, and the result signal fires last.
 */
using Zenject;
using UnityEngine;

namespace Briletec
{
    public class CatchFishHandler
    {
        [Inject]
        private FishService fishService;
        [Inject]
        private SpotService spotService;
        [Inject]
        private GameplayModel gameplayModel;
        [Inject]
        private EquipmentService equipmentService;
        [Inject]
        private UnlockSpotSignal unlockSpotSignal;
        [Inject]
        private CatchFishResultSignal resultSignal;
        [Inject]
        private PlayerService playerService;
        [Inject]
        private TrackingService trackingService;

        public void Execute(CatchFishSignal.Parameter parameter)
        {
            FishLevelItem fishLevelItem = parameter.FishLevelItem;

            fishLevelItem.WasCatchSuccessfull = parameter.Success;

            // A booster that is no longer usable counts as used during this fight; both flags only
            // feed tracking.
            bool usedSlowMo = !gameplayModel.IsBoosterUsable(BoosterType.SLOWMO);
            bool usedSuperPull = !gameplayModel.IsBoosterUsable(BoosterType.SUPERPULL);

            if (parameter.RetryCatch)
            {
                // A retry starts the next fight with the configured retry stamina factor.
                gameplayModel.StartStaminaFactor = BalancingValues.RetryStartStaminaFactor;
            }

            if (parameter.Success) 
            {
                SpotVO spotVO = spotService.GetSpot(fishLevelItem.SpotId);

                // Checked before CountCatch is called, so the comparison uses the record as it
                // stood before this catch is counted.
                fishLevelItem.IsRecord = fishService.GetFish(fishLevelItem.FishVO.Definition.Id).RecordSize < fishLevelItem.Size;

                fishService.CountCatch(fishLevelItem.FishVO.Definition.Id, fishLevelItem.Size, fishLevelItem.FishSizeCategory);

                // Rewards round down: a base value of 15 with a boost of 1.5 gives 22.5, floored
                // to 22.
                int scReward = Mathf.FloorToInt(fishLevelItem.FishVO.GetScValue(fishLevelItem.FishSizeCategory) * fishLevelItem.ScBoost);
                gameplayModel.GainSCInSpot(spotVO, scReward);

                int xpReward = Mathf.FloorToInt(fishLevelItem.FishVO.GetXpGain(fishLevelItem.FishSizeCategory) * fishLevelItem.XpBoost);
                gameplayModel.XpCounter += xpReward;

                spotVO.CountCatch(fishLevelItem.FishVO.Definition.Id, fishLevelItem.FishVO.Definition.Rarity , fishLevelItem.FishSizeCategory);

                if (spotVO.Definition.BossFishId == fishLevelItem.FishVO.Definition.Id)
                {
                    // Random.Range with int arguments excludes the maximum, so the new countdown
                    // runs from BossFishIntervalMin up to BossFishIntervalMax minus one.
                    spotVO.TriesLeftBeforeBossFishSpawn = Random.Range(spotVO.Definition.BossFishIntervalMin,
                        spotVO.Definition.BossFishIntervalMax);

                    SpotVO nextSpotVO = spotService.GetNextSpot(spotVO.Definition.Id);

                    // When GetNextSpot returns null, catching the boss fish unlocks nothing.
                    if (nextSpotVO != null)
                    {
                        unlockSpotSignal.Fire(new UnlockSpotSignal.Parameter(nextSpotVO.Definition.Id));
                    }
                }
            }

            playerService.CountCatchResult(parameter.Success);

            trackingService.TrackCatchFish(parameter.Success, fishLevelItem.FishVO.Definition.Id, fishLevelItem.SpotId, (int)fishLevelItem.FishSizeCategory, gameplayModel.FightDifficulty, usedSlowMo, usedSuperPull);

            // A retry keeps the catch mode state for the next attempt.
            if (!parameter.RetryCatch)
            {
                gameplayModel.ResetCatchMode();
            }

            resultSignal.Fire(new CatchFishResultSignal.CatchFishResultVO(fishLevelItem, parameter.Success,
                parameter.RetryCatch));
        }
    }
}
