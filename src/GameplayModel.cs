/*
 * Holds the state of a running level: turns left, the active spot, summary counters and per-level
 * booster use. It also routes collected level items to the matching services. CollectLevelItem
 * picks an action by item type, applies it through the currency, equipment or turn helpers, and
 * then fires LevelItemCollectedSignal for every item. GainSCInSpot and GainXPInLevel each update a
 * service, a spot counter and the timed quest observer together. The XP path also submits the
 * spot's running XP total to the spot leaderboard. ActiveSpotVO must be set before SC or XP items
 * are collected, because both paths read it.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Briletec {

    public class GameplayModel {

        [Inject]
        PlayerService playerService;

        [Inject]
        CurrencyService currencyService;

        [Inject]
        EquipmentService equipmentService;

        [Inject]
        TimedQuestObserverService timedQuestObserverService;

        [Inject]
        LeaderboardService leaderboardService;

        [Inject]
        LevelItemCollectedSignal levelItemCollectedSignal;

        /// <summary>
        /// Observable, so listeners see every change; ChangeTurnsLeft is the clamped way to modify
        /// it.
        /// </summary>
        public ObservableProperty<int> TurnsLeft = new ObservableProperty<int>(0);
        public int TurnCounter;
        public SpotVO ActiveSpotVO;

        // statistics and summary
        public GeneratedLevel Level;
        public int ScCounter;
        public int XpCounter;
        public int BonusEquipmentId;
        public int BonusEquipmentCount;
        public CatchFight CatchFight;
        public int CatchCounter;
        public int LostCounter;
        public float StartStaminaFactor;
        public float FightDifficulty;

        /// <summary>
        /// Uses per booster type within the current level or fight; a missing key counts as zero.
        /// </summary>
        Dictionary<BoosterType, int> boosterCounter = new Dictionary<BoosterType, int>();

        public void CountBoosterUse(BoosterType boosterType) {
            DictionaryHelper.CountToDictionary(boosterCounter, boosterType, 1);
        }

        /// <summary>
        /// A booster is usable only while its count is zero, so each type can be used once until
        /// its count is reset.
        /// </summary>
        public bool IsBoosterUsable(BoosterType boosterType) {
            return GetBoosterUseCount(boosterType) == 0;
        }


        int GetBoosterUseCount(BoosterType boosterType) {
            return boosterCounter.ContainsKey(boosterType) ? boosterCounter[boosterType] : 0;
        }

        /// <summary>
        /// Clears every booster count, making all boosters usable again.
        /// </summary>
        public void ResterBoosterCounter() {
            boosterCounter.Clear();
        }

        /// <summary>
        /// Only the fight boosters SLOWMO and SUPERPULL are reset, so other booster use keeps
        /// counting across catches.
        /// </summary>
        public void ResetFightBoosterCounter() {
            ResetBoosterCount(BoosterType.SLOWMO);
            ResetBoosterCount(BoosterType.SUPERPULL);
        }

        /// <summary>
        /// Sets an existing count back to zero and adds no key for a type that was never used.
        /// </summary>
        void ResetBoosterCount(BoosterType boosterType) {
            if (boosterCounter.ContainsKey(boosterType)) {
                boosterCounter[boosterType] = 0;
            }
        }

        public void ChangeTurnsLeft(int turns) {
            // Clamps at zero: with 2 turns left, a change of -5 gives 0, not -3.
            TurnsLeft.Value = Mathf.Max(0, TurnsLeft.Value + turns);
        }

        /// <summary>
        /// Prepares a new catch: full stamina factor, zero tries and losses, and fight boosters
        /// usable again.
        /// </summary>
        public void ResetCatchMode() {
            StartStaminaFactor = 1f;
            CatchCounter = 0;
            LostCounter = 0;
            ResetFightBoosterCounter();
        }

        public bool CanRetryThisCatch() {
            // Counts 0 and 1 allow a retry, and 2 or more do not.
            return CatchCounter < 2; //no more than two tries per catch ( 1 retry)
        }

        /// <summary>
        /// SC is credited to the player's currency, the level counter, the given spot and the quest
        /// observer, in that order.
        /// </summary>
        public void GainSCInSpot(SpotVO spotVO, int amount) {

            currencyService.AddCurrency(CurrencyType.SC, amount);

            ScCounter += amount;
            spotVO.CountSC(amount);
            timedQuestObserverService.OnCollectSc(amount);
        }

        public void GainHCInLevel(int amount) {

            currencyService.AddCurrency(CurrencyType.HC, amount);
        }

        public void GainXPInLevel(int amount) {

            ActiveSpotVO.CountXp(amount);

            playerService.AddXp(amount);
            timedQuestObserverService.OnCollectXP(amount);
            // Submits the spot's accumulated XpCounter, not just this gain, to the leaderboard
            // whose id is derived from the active spot definition.
            leaderboardService.SubmitLeaderBoardScore(leaderboardService.GetSpotLeaderboardId(ActiveSpotVO.Definition.Id), ActiveSpotVO.XpCounter);
        }

        public void CollectLevelItem(ILevelItem levelItem) {

            switch (levelItem.Type) {
                case LevelItemType.Item_SC:
                    GainSCInSpot(ActiveSpotVO, levelItem.Amount);
                    break;

                case LevelItemType.Item_HC:
                    GainHCInLevel(levelItem.Amount);
                    break;

                // Fish need no reward here, but they still fall through to the signal below.
                case LevelItemType.Item_Fish:
                    break;

                case LevelItemType.Item_Artifact:
                    // The cast assumes an item of this type is an ArtifactLevelItem; the artifact
                    // is only logged here.
                    ArtifactLevelItem artifact = (ArtifactLevelItem)levelItem;
                    Debug.Log("found Item_Artifact " + artifact.Amount);
                    break;

                case LevelItemType.Item_Energy:
                    currencyService.AddCurrency(CurrencyType.ENERGY, levelItem.Amount);
                    break;

                case LevelItemType.Item_EnergyRefill:

                    // Fills energy rather than adding an amount, so the item's Amount is not read.
                    currencyService.FillCurrency(CurrencyType.ENERGY);
                    break;

                case LevelItemType.Item_Equipment:
                    // The cast assumes an Item_Equipment item is an EquipmentItem; its definition
                    // id and amount go to the equipment card collection.
                    EquipmentItem equipment = (EquipmentItem)levelItem;
                    equipmentService.CollectCard(equipment.EquipmentVO.Definition.Id, equipment.Amount);
                    break;

                case LevelItemType.Item_TurnsPlus:
                    ChangeTurnsLeft(levelItem.Amount);
                    break;

                case LevelItemType.Item_TurnsMinus:
                    // Amount is negated here, and ChangeTurnsLeft then keeps the total from
                    // dropping below zero.
                    ChangeTurnsLeft(-levelItem.Amount);
                    break;
            }
            // Fired for every item type after its effect has been applied, including types with no
            // case above.
            levelItemCollectedSignal.Fire(levelItem);
        }
    }
}
