/*
 * Drives the catch flow end to end through the scene container. Each test builds a fish with the
 * game's own level generators, fires StartCatchModeSignal and attaches a CatchModePopupStandIn,
 * which owns the CatchFight and passes taps, reel hits, boosters and pause signals into it. Time
 * moves only through the GameTest helpers Frames and Seconds, so Update ticks the fight, and the
 * DOTween delay fires CatchModeResultSignal a second after the fight ends. The tests then press
 * the popup buttons, either by firing CatchFishSignal or by buying the retry product, and check
 * currencies, counters, spot unlocks, quests and the save game.
 */
using System.Collections.Generic;
using System.Linq;
using Briletec.Persistence;
using Briletec.Start;
using DG.Tweening;
using UnityEngine;
using Xunit;
using Zenject;

namespace Briletec.Tests
{
    /// <summary>
    /// Catching a fish: StartCatchModeSignal, the fight (CatchFight), CatchModeResultSignal, the
    /// success or failed popup's buttons, CatchFishSignal and what the catch changes.
    /// </summary>
    public class CatchTests : GameTest
    {
        /// <summary>
        /// Filled by the OpenPopupSignal listener that StartCatchMode adds; tests read Last() to
        /// find the popup the catch flow opened most recently.
        /// </summary>
        private readonly List<PopupNameEnum> openedPopups = new List<PopupNameEnum>();
        /// <summary>
        /// Filled by the CatchFishResultSignal listener from StartCatchMode; tests expect one entry
        /// after a continue or a paid retry, and none when the retry could not be paid.
        /// </summary>
        private readonly List<CatchFishResultSignal.CatchFishResultVO> catchResults = new List<CatchFishResultSignal.CatchFishResultVO>();

        /// <summary>
        /// The fight part of CatchModePopupView (engine content): it adds the CatchFight, sets it up
        /// from the popup's properties, starts it on a tap, ticks it each frame, turns reel hits
        /// into pulls and boosters into SuperPull / slow motion, and reports the result a second
        /// after the fight is over.
        /// </summary>
        private class CatchModePopupStandIn : MonoBehaviour
        {
            /// <summary>
            /// The scene container fills all six when StartCatchMode injects this component.
            /// </summary>
            [Inject] private GameplayModel gameplayModel;
            [Inject] private CatchFightStartedSignal catchFightStartedSignal;
            [Inject] private CatchModeResultSignal catchModeResultSignal;
            [Inject] private CatchFishResultSignal catchFishResultSignal;
            [Inject] private UseBoosterSignal useBoosterSignal;
            [Inject] private PauseCatchFightSignal pauseCatchFightSignal;

            /// <summary>
            /// Public so tests can read IsRunning, LastFightResult, stamina and line length
            /// straight from the fight.
            /// </summary>
            public CatchFight Fight;
            private CatchModePopupProperties properties;

            public void SetProperties(CatchModePopupProperties popupProperties)
            {
                // The OnFightOver handler is attached once, before InitFight, so it also serves
                // every fight run again after a retry.
                Fight = gameObject.AddComponent<CatchFight>();
                // The result is held back one second by a DOTween sequence; tests call Seconds(1f)
                // after the fight so this fires and the success or failed popup opens.
                Fight.OnFightOver += result => DOTween.Sequence().AppendInterval(1f).OnComplete(
                    () => catchModeResultSignal.Fire(new CatchModeResultSignal.Parameter(result, properties.FishLevelItem)));
                // The model points at this fight, and its lost counter starts again from zero for
                // the new catch mode.
                gameplayModel.CatchFight = Fight;
                gameplayModel.LostCounter = 0;
                // Assigned after the OnFightOver lambda is built, which is fine because the lambda
                // reads the field only when the delay completes.
                properties = popupProperties;
                FishLevelItem fish = properties.FishLevelItem;
                // The fight gets the gear stats, the value fish.GetFFF returns, a factor of 1,
                // whether the spot marks this fish as impossible, and whether the fish always
                // wins.
                Fight.SetProperties(properties.EquipmentSet.GetFullEquipmentSetStats(), fish.GetFFF(), 1f,
                    properties.SpotVO.IsImpossibleFish(fish.FishVO.Definition.Id), fish.IsAlwaysWin);
                // These listeners stay attached through a retry, so the next fight still reacts to
                // boosters and pauses; OnCatchFishResult removes them on any other result.
                catchFishResultSignal.Listen(OnCatchFishResult);
                useBoosterSignal.Listen(OnUseBooster);
                pauseCatchFightSignal.Listen(OnPauseCatchFight);
                InitFight();
            }

            private void InitFight()
            {
                // Reset on the first setup and on every retry, so each fight counts its boosters
                // from zero.
                gameplayModel.ResetFightBoosterCounter();
                // The start stamina comes from the model's factor; after a paid retry the tests
                // expect 75 stamina, against 100 for a first fight.
                Fight.InitFight(gameplayModel.StartStaminaFactor);
            }

            public void Tap()
            {
                // Taps while a fight is running are ignored, so extra taps can neither restart the
                // fight nor count it twice.
                if (!Fight.IsRunning)
                {
                    gameplayModel.CatchFight = Fight;
                    // Counts started fights; the winning test expects it to be back at 0 once the
                    // catch is settled.
                    gameplayModel.CatchCounter++;
                    // Clears any slow motion left over from an earlier fight before the new one
                    // starts.
                    Time.timeScale = 1f;
                    Fight.StartFight(gameplayModel.StartStaminaFactor);
                    gameplayModel.FightDifficulty = Fight.FightDifficulty;
                    catchFightStartedSignal.Fire();
                }
            }

            public void HitReel(ReelHitResult reelHitResult)
            {
                // Hits between pulls are dropped, so HitUntilOver can hit on every frame and only
                // the hits the fight accepts count.
                if (Fight.IsPullPossible)
                {
                    Fight.Pull(reelHitResult);
                }
            }

            private void OnUseBooster(UseBoosterSignal.Parameter parameter)
            {
                if (parameter.BoosterType == BoosterType.SUPERPULL)
                {
                    Fight.SuperPull();
                }
                else if (parameter.BoosterType == BoosterType.SLOWMO)
                {
                    // Slow motion is global; in this class only the next Tap puts Time.timeScale
                    // back to 1.
                    Time.timeScale = 0.25f;
                }
            }

            private void OnPauseCatchFight(PauseCatchFightSignal.Parameter parameter)
            {
                if (parameter.IsPause)
                {
                    Fight.Pause();
                }
                else
                {
                    Fight.Resume();
                }
            }

            private void Update()
            {
                // The fight advances only through this per-frame Tick, so Frames and Seconds in
                // the tests move it forward, and it stops once the GameObject is destroyed.
                Fight.Tick();
            }

            private void OnCatchFishResult(CatchFishResultSignal.CatchFishResultVO result)
            {
                // A paid retry reinitialises the same fight with the model's current stamina
                // factor and keeps the popup; any other result unsubscribes from all three signals
                // and destroys it.
                if (result.RetryCatch)
                {
                    InitFight();
                }
                else
                {
                    // Unsubscribing before Destroy keeps the signals from holding delegates to a
                    // destroyed component.
                    catchFishResultSignal.Unlisten(OnCatchFishResult);
                    useBoosterSignal.Unlisten(OnUseBooster);
                    pauseCatchFightSignal.Unlisten(OnPauseCatchFight);
                    Destroy(gameObject);
                }
            }
        }

        private SpotVO Spot
        {
            // Looked up afresh on every read, so tests can check spot 100's catch counts after a
            // catch.
            get { return Get<SpotService>().GetSpot(100); }
        }

        private int Currency(CurrencyType currencyType)
        {
            return Get<CurrencyService>().GetCurrency(currencyType).Amount;
        }

        /// <summary>A fish of spot 100 (not its boss) as the level generator places it on the grid.</summary>
        private FishLevelItem GeneratedFish()
        {
            // The gear set matching the spot's environment, the same one StartCatchMode hands to
            // the popup.
            EquipmentSetVO equipmentSet = Get<EquipmentService>().GetEquipmentSetForEnvironment(Spot.Definition.EnvironmentCategory);
            // Generates a 2 by 2 level with a perfect cast and both flags false, then takes the
            // first fish that is not the spot's boss.
            GeneratedLevel level = Game.SceneContainer.Instantiate<LevelGenerator>().GenerateLevel(Spot, new Vector2(2, 2), equipmentSet, false, false, CastResult.PERFECT);
            return level.Items.OfType<FishLevelItem>().First(fish => fish.FishVO.Definition.Id != Spot.Definition.BossFishId);
        }

        /// <summary>The boss fish of spot 100 as the third spot lesson's level generator builds it.</summary>
        private FishLevelItem BossFish()
        {
            EquipmentSetVO equipmentSet = Get<EquipmentService>().GetEquipmentSetForEnvironment(Spot.Definition.EnvironmentCategory);
            // Built with both flags true; the boss is then looked for among the level's FakeItems.
            GeneratedLevel level = Game.SceneContainer.Instantiate<ThirdSpotLessonLevelGenerator>().GenerateLevel(Spot, new Vector2(2, 2), equipmentSet, true, true, CastResult.PERFECT);
            return level.FakeItems.OfType<FishLevelItem>().First(fish => fish.FishVO.Definition.Id == Spot.Definition.BossFishId);
        }

        /// <summary>
        /// A revealed fish tapped on the grid: StartCatchModeSignal, then what GameplayScreenView
        /// does for it (reset catch mode, open the catch popup with the fish, the gear set of the
        /// spot's environment and the spot).
        /// </summary>
        private CatchModePopupStandIn StartCatchMode(FishLevelItem fish)
        {
            GameplayModel gameplayModel = Get<GameplayModel>();
            // Set before the signal fires, so whatever reacts to the start sees spot 100 as the
            // active spot.
            gameplayModel.ActiveSpotVO = Spot;
            // Both listeners are added before the signal fires, so every popup and result of this
            // catch is recorded.
            Get<OpenPopupSignal>().Listen(parameter => openedPopups.Add(parameter.PopupNameEnum));
            Get<CatchFishResultSignal>().Listen(catchResults.Add);
            Get<StartCatchModeSignal>().Fire(fish);

            gameplayModel.ResetCatchMode();
            var properties = new CatchModePopupProperties(fish, Get<EquipmentService>().GetEquipmentSetForEnvironment(Spot.Definition.EnvironmentCategory), Spot);
            CatchModePopupStandIn popup = new GameObject("CatchModePopup").AddComponent<CatchModePopupStandIn>();
            // Injection has to come before SetProperties, because SetProperties uses the injected
            // model and signals straight away.
            Game.SceneContainer.Inject(popup);
            popup.SetProperties(properties);
            return popup;
        }

        /// <summary>Hits the reel as soon as it runs again after each pull, until the fight is over.</summary>
        private void HitUntilOver(CatchModePopupStandIn popup, ReelHitResult reelHitResult)
        {
            // IsRunning is checked before each frame, so this returns at once if the fight never
            // started; each pass moves one frame, then tries a hit.
            while (popup.Fight.IsRunning)
            {
                Frames(1);
                popup.HitReel(reelHitResult);
            }
        }

        /// <summary>
        /// What CatchFailedPopupView's retry button and its grant listener do: buy the retry
        /// product, and on its grant fire the retry catch.
        /// </summary>
        private void TapRetry(FishLevelItem fish)
        {
            ProductDefinition retryProduct = Get<ProductService>().GetProductDefinitionById(ProductIds.LOCAL_PACKACGE_HC_RETRY_CATCH);
            // Reacts only to a successful grant of this retry product, then fires a
            // CatchFishSignal with success clear and the retry flag set; the tests then expect a
            // result with RetryCatch.
            Get<ProductGrantedSignal>().Listen(parameter =>
            {
                if (parameter.ProductDefinition.ProductId == retryProduct.ProductId && parameter.Success)
                {
                    Get<CatchFishSignal>().Fire(new CatchFishSignal.Parameter(fish, false, true));
                }
            });
            // If the player cannot pay, nothing is fired, and the test expects the out-of-currency
            // popup instead.
            Get<BuyProductSignal>().Fire(retryProduct);
        }

        [Fact]
        public void WinningTheFightCatchesTheBossFishPaysScAndXpAndUnlocksTheNextSpot()
        {
            PlayerService playerService = Get<PlayerService>();
            // Raises the player to level 2's XP before the catch, since the test expects this
            // catch to count toward the activity chest.
            playerService.AddXp(playerService.GetPlayerLevelDefinition(2).XpForLevel);
            FishLevelItem fish = BossFish();
            // The FishVO comes from the service so its counters can be checked after the catch.
            FishVO fishVO = Get<FishService>().GetFish(fish.FishVO.Definition.Id);
            int sc = Currency(CurrencyType.SC);

            CatchModePopupStandIn popup = StartCatchMode(fish);
            popup.Tap();
            // Full hits on every pull win the fight.
            HitUntilOver(popup, ReelHitResult.FULL);
            // One second lets the delayed CatchModeResultSignal fire and open the success popup.
            Seconds(1f);
            Assert.Equal(CatchFightResult.Success, popup.Fight.LastFightResult);
            Assert.Equal(PopupNameEnum.CatchSuccessfulPopup, openedPopups.Last());

            // The success popup's OK button: Close fires the catch.
            Get<CatchFishSignal>().Fire(new CatchFishSignal.Parameter(fish, true, false));
            // Two frames pass before the catch's effects are checked.
            Frames(2);

            Assert.Equal(1, fishVO.CatchCounter);
            Assert.True(fishVO.CollectionCard.IsUnlocked);
            Assert.Equal(fish.Size, fishVO.RecordSize);
            // The payout depends on the size category: the SC from before plus GetScValue for this
            // fish's category.
            Assert.Equal(sc + fishVO.GetScValue(fish.FishSizeCategory), Currency(CurrencyType.SC));
            Assert.Equal(fishVO.GetXpGain(fish.FishSizeCategory), Get<GameplayModel>().XpCounter);
            Assert.Equal(1, Spot.FishCaughtCount(fish.FishVO.Definition.Id));
            // Catching spot 100's boss unlocks spot 101, and the save game check below expects the
            // unlock there too.
            Assert.True(Get<SpotService>().GetSpot(101).IsUnlocked);
            Assert.True(Get<AchievementService>().GetAchievementVO(AchievementId.CATCH_BOSSFISH_100).IsComplete());
            Assert.Equal(1, Get<ActivityChestService>().ActivityChestCounter);
            List<TimedQuestItemVO> weekly = Get<TimedQuestService>().GetTimedQuestList(TimedQuestCategoryEnum.WEEKLY_QUEST).QuestList;
            Assert.Equal(1, weekly.Single(quest => quest.TimedQuestType == TimedQuestTypeEnum.FISH_COUNT).Counter);
            Assert.Equal(1, weekly.Single(quest => quest.TimedQuestType == TimedQuestTypeEnum.CATCH_BOSSFISH).Counter);
            Assert.True(catchResults.Single().Success);
            Assert.Equal(0, Get<GameplayModel>().CatchCounter);
            Assert.Empty(EngineLoop.Exceptions);

            // Read from the active save game without reloading, to check that the catch and the
            // unlock reached the persisted objects.
            BriletecSaveGame saved = Get<SaveGameModel>().ActiveSaveGame;
            Assert.Equal(1, saved.FishServicePO.FishCollection.Single(po => po.Id == fish.FishVO.Definition.Id).Count);
            Assert.True(saved.SpotServicePO.Spots[101].IsUnlocked);
        }

        [Fact]
        public void LosingOnLineTensionOpensTheFailedPopupAndContinueLeavesTheFishUncaught()
        {
            FishLevelItem fish = GeneratedFish();
            FishVO fishVO = Get<FishService>().GetFish(fish.FishVO.Definition.Id);
            int sc = Currency(CurrencyType.SC);

            CatchModePopupStandIn popup = StartCatchMode(fish);
            popup.Tap();
            // Every hit in the reel's outer ring only: the tension climbs faster than it eases.
            HitUntilOver(popup, ReelHitResult.MEDIUM);
            Seconds(1f);
            Assert.Equal(CatchFightResult.LineTensionToHigh, popup.Fight.LastFightResult);
            Assert.Equal(PopupNameEnum.CatchFailedPopup, openedPopups.Last());
            // One retry is still available after a first loss.
            Assert.True(Get<GameplayModel>().CanRetryThisCatch());

            // The failed popup's continue button.
            Get<CatchFishSignal>().Fire(new CatchFishSignal.Parameter(fish, false, false));
            Frames(2);

            // Continue leaves every stat unchanged; the success rate stays 0 because no catch
            // succeeded.
            Assert.Equal(0, fishVO.CatchCounter);
            Assert.Equal(sc, Currency(CurrencyType.SC));
            Assert.Equal(0, Get<GameplayModel>().XpCounter);
            Assert.False(Get<SpotService>().GetSpot(101).IsUnlocked);
            Assert.Equal(0, Get<PlayerService>().GetCatchSuccessRate());
            CatchFishResultSignal.CatchFishResultVO result = catchResults.Single();
            // The result of a plain continue: neither success nor retry.
            Assert.False(result.Success || result.RetryCatch);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void ARetryThePlayerCannotPayOpensOutOfCurrencyAndFightsNoMore()
        {
            FishLevelItem fish = GeneratedFish();
            CatchModePopupStandIn popup = StartCatchMode(fish);
            popup.Tap();
            // The player never hits the reel: the fish swims off.
            Seconds(15f);
            Assert.Equal(CatchFightResult.ToFarAway, popup.Fight.LastFightResult);
            Assert.Equal(PopupNameEnum.CatchFailedPopup, openedPopups.Last());

            TapRetry(fish);
            Frames(2);

            Assert.Equal(PopupNameEnum.OutOfCurrencyPopup, openedPopups.Last());
            // No HC was spent because the player had none, and the stamina factor is still 1
            // because no retry took place.
            Assert.Equal(0, Currency(CurrencyType.HC));
            Assert.Empty(catchResults);
            Assert.Equal(1f, Get<GameplayModel>().StartStaminaFactor);
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void APaidRetryFightsTheSameFishAgainWithLessStaminaAndAllowsNoThirdTry()
        {
            // 25 HC is enough to buy the retry; the check below subtracts RETRY_CATCH_COST_HC from
            // it.
            Get<CurrencyService>().AddCurrency(CurrencyType.HC, 25);
            FishLevelItem fish = GeneratedFish();
            CatchModePopupStandIn popup = StartCatchMode(fish);
            popup.Tap();
            Seconds(15f);

            TapRetry(fish);
            Frames(2);

            Assert.Equal(25 - BalancingValues.RETRY_CATCH_COST_HC, Currency(CurrencyType.HC));
            Assert.True(catchResults.Single().RetryCatch);
            // The retried fight starts at 75 stamina rather than 100, compared to three decimals.
            Assert.Equal(75f, popup.Fight.CurrentFishStamina, 3);
            // The same popup and fight object; Tap starts the fight again because it is no longer
            // running.
            popup.Tap();
            Assert.True(popup.Fight.IsRunning);
            Assert.False(Get<GameplayModel>().CanRetryThisCatch());
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void SuperPullAndSlowMoGoThroughUseBoosterAndOnlyOncePerFight()
        {
            BoosterService boosterService = Get<BoosterService>();
            boosterService.AddBooster(BoosterType.SUPERPULL, 1);
            boosterService.AddBooster(BoosterType.SLOWMO, 1);
            CatchModePopupStandIn popup = StartCatchMode(GeneratedFish());
            popup.Tap();
            // The line length is taken before the boosters so the super pull's cut can be
            // measured.
            float length = popup.Fight.CurrentLineLength;

            // Both boosters fire before any frame passes, so the checks see only their effect.
            Get<UseBoosterSignal>().Fire(new UseBoosterSignal.Parameter(BoosterType.SUPERPULL));
            Get<UseBoosterSignal>().Fire(new UseBoosterSignal.Parameter(BoosterType.SLOWMO));

            // Super pull cuts the stamina of 100 by the balancing fraction, so a reduction of 0.3
            // would leave 70; it also shortens the line by 100 times
            // BOOSTER_SUPER_PULL_LINE_LENGTH.
            Assert.Equal(100f * (1f - BalancingValues.BOOSTER_SUPER_PULL_STAMINA_REDUCTION), popup.Fight.CurrentFishStamina, 3);
            Assert.Equal(length - 100f * BalancingValues.BOOSTER_SUPER_PULL_LINE_LENGTH, popup.Fight.CurrentLineLength, 3);
            Assert.Equal(0, boosterService.GetBoosterCount(BoosterType.SUPERPULL));
            Assert.Equal(0, boosterService.GetBoosterCount(BoosterType.SLOWMO));
            Assert.False(Get<GameplayModel>().IsBoosterUsable(BoosterType.SUPERPULL));
            Assert.False(Get<GameplayModel>().IsBoosterUsable(BoosterType.SLOWMO));
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void APausedFightStandsStill()
        {
            CatchModePopupStandIn popup = StartCatchMode(GeneratedFish());
            popup.Tap();
            float length = popup.Fight.CurrentLineLength;

            // While paused, five seconds pass without any change in line length.
            Get<PauseCatchFightSignal>().Fire(new PauseCatchFightSignal.Parameter(true));
            Seconds(5f);
            Assert.Equal(length, popup.Fight.CurrentLineLength);

            Get<PauseCatchFightSignal>().Fire(new PauseCatchFightSignal.Parameter(false));
            Seconds(1f);
            // After resuming, one second is enough for the line to grow.
            Assert.True(popup.Fight.CurrentLineLength > length);
        }
    }
}
