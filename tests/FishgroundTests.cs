/*
 * Drives the fishground features through the game's own signals and services once GameTest has
 * booted it, then checks fishground states, timers, currencies and the popups the game asked for.
 * The constructor records every OpenPopupSignal in popups, and LastPopup reads the newest one with
 * a given name so a test can inspect its properties. The helpers fire the signals that the game's
 * buttons and catch flow fire: Catch reports a caught fish, SendShip sends ship 500 to fishground
 * 0 of spot 100, and ReachLevel adds the missing XP. Most tests act on that single fishground and
 * ship.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Briletec.Start;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Briletec.Tests
{
    /// <summary>
    /// Spot quests, fishgrounds and ships, spot boxes and collectables. Timers count in real UTC
    /// time (TimerService compares end times with DateTime.UtcNow, not with the engine's Time), so
    /// short trips let real time pass while the frame loop runs or while the game is closed, and
    /// hour-long timers are ended with TimerService.FinishTimer, as if their time had run out.
    /// </summary>
    public class FishgroundTests : GameTest
    {
        /// <summary>
        /// Filled in firing order by the listener added in the constructor, so Last gives the most
        /// recent popup of a name; xUnit builds a new instance for each test, so the list starts
        /// empty every time.
        /// </summary>
        private readonly List<OpenPopupSignal.Parameter> popups = new List<OpenPopupSignal.Parameter>();

        public FishgroundTests()
        {
            // The base constructor has already booted the game, so popups opened during that first
            // boot are not recorded.
            Get<OpenPopupSignal>().Listen(popups.Add);
        }

        /// <summary>
        /// Defaults to spot 100. Fishground() always uses this spot's fishground 0.
        /// </summary>
        private static SpotVO Spot(int id = 100)
        {
            return Get<SpotService>().GetSpot(id);
        }

        private static FishgroundVO Fishground()
        {
            return Spot().GetFishground(0);
        }

        /// <summary>
        /// Defaults to ship 500, the ship that SendShip and UpgradeShip use.
        /// </summary>
        private static ShipVO Ship(int id = 500)
        {
            return Get<ShipService>().GetShip(id);
        }

        private static int Currency(CurrencyType type)
        {
            return Get<CurrencyService>().GetCurrency(type).Amount;
        }

        /// <summary>
        /// Builds the catch at spot 100 with a fixed Size of 10 and size category D unless another
        /// is given, and fires it as a single CatchFishSignal.
        /// </summary>
        private static void Catch(int fishId, FishSizeCategoryEnum size = FishSizeCategoryEnum.D)
        {
            var fish = new FishLevelItem { SpotId = 100, FishVO = Get<FishService>().GetFish(fishId), FishSizeCategory = size, Size = 10f };
            Get<CatchFishSignal>().Fire(new CatchFishSignal.Parameter(fish, true, false));
        }

        /// <summary>
        /// seconds is the trip length; tests that need a full trip pass
        /// BalancingValues.SHIP_SEND_TIME_IN_SECONDS and end it with FinishTimer.
        /// </summary>
        private static void SendShip(int seconds)
        {
            Get<FishgroundSendShipSignal>().Fire(new FishgroundSendShipSignal.Parameter(Fishground(), Ship(), seconds));
        }

        /// <summary>
        /// Adds only the difference to the level's XpForLevel: with 30 XP and a level that needs
        /// 100, it adds 70.
        /// </summary>
        private static void ReachLevel(int level)
        {
            var player = Get<PlayerService>();
            player.AddXp(player.GetPlayerLevelDefinition(level).XpForLevel - player.Xp);
        }

        /// <summary>
        /// As the shipyard's upgrade button, which is enabled only from the ship's minimum player
        /// level on.
        /// </summary>
        private static void UpgradeShip()
        {
            ReachLevel(Ship().MinPlayerLevel);
            Get<UpgradeShipSignal>().Fire(Ship());
        }

        /// <summary>
        /// Timers follow the wall clock, so this sleeps 50 ms between frames until the deadline has
        /// passed, letting the frame loop see the time run out.
        /// </summary>
        private static void RunFramesForRealSeconds(double seconds)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < end)
            {
                Thread.Sleep(50);
                Frames(1);
            }
            // One more frame after the deadline, so a timer that ended during the last sleep still
            // gets checked by the loop.
            Frames(1);
        }

        /// <summary>
        /// Enumerable.Last throws if no popup of that name was opened, and the cast throws if the
        /// properties have another type.
        /// </summary>
        private T LastPopup<T>(PopupNameEnum name)
        {
            return (T)popups.Last(p => p.PopupNameEnum == name).PopupProperties;
        }

        [Fact]
        public void CatchesAdvanceSpotQuestsAndTheirRewardsUnlockAFishgroundOrOpenABox()
        {
            var updated = new List<QuestVO>();
            // Collects each quest that the game reports as updated, so the test can check that
            // quest 2's change was signalled.
            Get<SpotQuestUpdatedSignal>().Listen(updated.Add);
            QuestListVO quests = Get<QuestService>().GetQuestListForSpot(100);

            // Two catches of the same fish take quest 2 to REWARD_PENDING. Claiming it completes
            // the quest, and its reward frees fishground 1.
            Catch(1098);
            Catch(1098);
            Assert.Equal(QuestStatusEnum.REWARD_PENDING, quests.GetQuest(2).QuestStatus);
            Assert.Contains(quests.GetQuest(2), updated);
            Get<ClaimQuestRewardSignal>().Fire(quests.GetQuest(2));
            Assert.Equal(QuestStatusEnum.COMPLETE, quests.GetQuest(2).QuestStatus);
            Assert.Equal(FishgroundStateEnum.FREE, Spot().GetFishground(1).FishgroundState);

            // A third catch readies quest 1, whose reward opens a gacha box popup instead of
            // freeing a fishground.
            Catch(1098);
            Get<ClaimQuestRewardSignal>().Fire(quests.GetQuest(1));
            Assert.Equal(9006, LastPopup<OpenBoxPopupProperties>(PopupNameEnum.OpenBoxPopup).GachaBoxVO.Definition.Id);
            // Checks that the engine loop recorded no exception anywhere in this chain of signals.
            Assert.Empty(EngineLoop.Exceptions);
        }

        [Fact]
        public void ASentShipFishesUntilItsTripTimerEndsOnTheFrameLoop()
        {
            SendShip(1);
            // One frame runs before the state is read. The trip makes the ship busy and counts one
            // send at the spot.
            Frames(1);
            Assert.Equal(FishgroundStateEnum.FISHING, Fishground().FishgroundState);
            Assert.NotNull(Get<TimerService>().GetTimer(Fishground().TimerId));
            Assert.False(Get<ShipService>().IsShipFree(Ship()));
            Assert.Equal(1, Spot().ShipSentCount);

            // 1.2 real seconds give the one-second trip a margin, because its end is compared with
            // DateTime.UtcNow.
            RunFramesForRealSeconds(1.2);
            Assert.Equal(FishgroundStateEnum.COLLECT_REWARD, Fishground().FishgroundState);
            // After the trip ends, the fishground no longer has a timer under its id.
            Assert.Null(Get<TimerService>().GetTimer(Fishground().TimerId));
        }

        [Fact]
        public void ATripThatEndedWhileTheGameWasClosedIsReadyToCollectAfterTheNextStart()
        {
            // Saving is off while a lesson runs, so the player is past the tutorial here.
            PlayThroughTheLessons();
            SendShip(1);
            // The pause, with one frame after it, writes the save with the running trip; the real
            // sleep then lets the trip end while the game is not running.
            EngineLoop.SendApplicationPause(true);
            Frames(1);

            Thread.Sleep(1200);
            // Boot reloads from that save. The finished trip shows as COLLECT_REWARD and still
            // holds ship 500.
            Boot();
            Assert.Equal(FishgroundStateEnum.COLLECT_REWARD, Fishground().FishgroundState);
            Assert.Equal(500, Fishground().ShipId);
        }

        [Fact]
        public void CollectingAReturnedShipGrantsFishAndEquipmentAndStartsTheRecovery()
        {
            Catch(1098);
            // Adds exactly the upgrade cost, so UpgradeShip can pay for the upgrade that runs
            // before the trip.
            Get<CurrencyService>().AddCurrency(CurrencyType.SC, Ship().ScCostForUpgrade);
            UpgradeShip();
            // Card count before the trip; all fish from the reward must land on this fish's
            // collection card.
            int fishCards = Get<FishService>().GetFish(1098).CollectionCard.CollectedCards;
            SendShip(BalancingValues.SHIP_SEND_TIME_IN_SECONDS);
            // Ends the full-length trip at once, as if its time had run out.
            Get<TimerService>().FinishTimer(Fishground().TimerId);

            Get<FishgroundCollectShipSignal>().Fire(Fishground());
            ShipRewardVO reward = LastPopup<CollectShipRewardPopupProperties>(PopupNameEnum.CollectShipRewardPopup).ShipRewardVO;
            // The test expects a full trip to yield four times the ship's hourly fish and
            // equipment rates.
            Assert.Equal(4 * Ship().FishPerHour, reward.FishCount);
            Assert.Equal(4 * Ship().EquipmentPerHour, reward.EquipmentCount);
            // Assert.All passes on an empty sequence, so the positive count keeps the tropical
            // check below from passing with no equipment.
            Assert.True(reward.EquipmentCount > 0);
            Assert.Equal(fishCards + reward.FishCount, Get<FishService>().GetFish(1098).CollectionCard.CollectedCards);
            Assert.All(reward.Items.Keys.OfType<EquipmentVO>(), e => Assert.Equal(EnvironmentCategoryEnum.TROPICAL, e.Definition.EnvironmentCategory));
            Assert.Equal(FishgroundStateEnum.RECOVERING, Fishground().FishgroundState);
            // Collecting starts a fresh recovery timer with more than 119 minutes left. The ship
            // is free again while the fishground recovers.
            Assert.True(Get<TimerService>().GetTimer(Fishground().TimerId).GetTimeLeft().TotalMinutes > 119);
            Assert.True(Get<ShipService>().IsShipFree(Ship()));
        }

        [Fact]
        public void SkippingATripAndItsRecoveryCostsHardCurrencyForTheMinutesLeft()
        {
            ReachLevel(2);
            // Worked numbers: skipping the trip takes 600 down to 200, so it costs 400. Skipping
            // the recovery then costs the remaining 200.
            Get<CurrencyService>().AddCurrency(CurrencyType.HC, 600);
            SendShip(BalancingValues.SHIP_SEND_TIME_IN_SECONDS);

            Get<FishgroundSkipFishingSignal>().Fire(Fishground());
            Assert.Equal(200, Currency(CurrencyType.HC));
            Assert.Equal(FishgroundStateEnum.RECOVERING, Fishground().FishgroundState);
            // Skipping the trip also collects it, so the reward popup opens and the fishground
            // moves on to RECOVERING.
            Assert.Contains(popups, p => p.PopupNameEnum == PopupNameEnum.CollectShipRewardPopup);

            Get<FishgroundSkipRecoverySignal>().Fire(Fishground());
            Assert.Equal(0, Currency(CurrencyType.HC));
            Assert.Equal(FishgroundStateEnum.FREE, Fishground().FishgroundState);
        }

        [Fact]
        public void ASkipThePlayerCannotPayKeepsTheTripAndOpensTheOutOfCurrencyPopup()
        {
            ReachLevel(2);
            // 100 HC is less than the skip price, so nothing is charged: the trip and its timer
            // stay, and the out-of-currency popup names HC.
            Get<CurrencyService>().AddCurrency(CurrencyType.HC, 100);
            SendShip(BalancingValues.SHIP_SEND_TIME_IN_SECONDS);

            Get<FishgroundSkipFishingSignal>().Fire(Fishground());
            Assert.Equal(100, Currency(CurrencyType.HC));
            Assert.Equal(FishgroundStateEnum.FISHING, Fishground().FishgroundState);
            Assert.NotNull(Get<TimerService>().GetTimer(Fishground().TimerId));
            Assert.Equal(CurrencyType.HC, LastPopup<OutOfCurrencyPopupProperties>(PopupNameEnum.OutOfCurrencyPopup).MissingCurrencyType);
        }

        [Fact]
        public void CollectingAFishgroundThatIsNotReadyGrantsNothing()
        {
            Catch(1098);
            int fishCards = Get<FishService>().GetFish(1098).CollectionCard.CollectedCards;
            SendShip(BalancingValues.SHIP_SEND_TIME_IN_SECONDS);

            // Collecting during FISHING changes nothing: no cards, no collect count and no reward
            // popup.
            Get<FishgroundCollectShipSignal>().Fire(Fishground());
            Assert.Equal(FishgroundStateEnum.FISHING, Fishground().FishgroundState);
            Assert.Equal(fishCards, Get<FishService>().GetFish(1098).CollectionCard.CollectedCards);
            Assert.Equal(0, Spot().ShipCollectCount);
            Assert.DoesNotContain(popups, p => p.PopupNameEnum == PopupNameEnum.CollectShipRewardPopup);
        }

        [Fact]
        public void UpgradingAShipCostsSoftCurrencyAndRaisesItsCatchRates()
        {
            var results = new List<bool>();
            // Records the Success flag of each upgrade result. Exactly one result, true, is
            // expected.
            Get<UpgradeShipResultSignal>().Listen(p => results.Add(p.Success));
            int fishPerHour = Ship().FishPerHour;
            // One more than the cost, so the single coin left over shows that exactly
            // ScCostForUpgrade was charged.
            Get<CurrencyService>().AddCurrency(CurrencyType.SC, Ship().ScCostForUpgrade + 1);

            UpgradeShip();
            Assert.Equal(new List<bool> { true }, results);
            Assert.Equal(2, Ship().Level.CurrentLevel);
            Assert.True(Ship().FishPerHour > fishPerHour);
            Assert.Equal(1, Currency(CurrencyType.SC));
        }

        [Fact]
        public void ShipsUnlockAsFishgroundsUnlock()
        {
            Assert.False(Ship(500).IsLocked());
            Assert.True(Ship(501).IsLocked());
            // The map's ship badge, which switches itself off when it wakes.
            GameObject badge = new GameObject("ShipNotificationBadge");
            badge.SetActive(false);
            TextMeshProUGUI counter = AddChild<TextMeshProUGUI>(badge);
            Game.SceneContainer.Inject(badge.AddComponent<ShipNotificationBadgeWidget>());
            badge.SetActive(true);
            // Spot 101 is unlocked first, then four fishgrounds across spots 100 and 101, giving
            // five unlocked fishgrounds in total.
            Get<UnlockSpotSignal>().Fire(new UnlockSpotSignal.Parameter(101));
            foreach (var fishground in new[] { Tuple.Create(100, 1), Tuple.Create(100, 2), Tuple.Create(101, 0), Tuple.Create(101, 1) })
                Get<UnlockFishgroundSignal>().Fire(new UnlockFishgroundSignal.Parameter(fishground.Item1, fishground.Item2));

            Assert.Equal(5, Get<SpotService>().UnlockedFishgrounds);
            // The extra fishgrounds unlock ship 501 but not 502. The badge's text mirrors
            // UpgradeableShipCount, and an unlock popup names ship 501.
            Assert.False(Ship(501).IsLocked());
            Assert.True(Ship(502).IsLocked());
            Assert.Equal(Get<InGameNotificationService>().UpgradeableShipCount.ToString(), counter.text);
            Assert.Equal(501, LastPopup<UnlockShipPopupProperties>(PopupNameEnum.UnlockShipPopup).ShipId);
        }

        [Fact]
        public void TappingTheSpotBoxOpensItsGachaBox()
        {
            // The spot must be unlocked before its box view is set up. The view is injected before
            // SetProperties so it can reach the services.
            Get<UnlockSpotSignal>().Fire(new UnlockSpotSignal.Parameter(101));
            var box = new GameObject("SpotBoxPrefab").AddComponent<SpotBoxView>();
            Game.SceneContainer.Inject(box);
            box.SetProperties(Spot(101), true);

            // A tap marks the spot's box collected and opens the popup for the spot's
            // BoxBeforeUnlock box, with cards already drawn.
            box.OnTouchTap();
            Assert.True(Spot(101).UnlockBoxCollected);
            GachaBoxVO gachaBox = LastPopup<OpenBoxPopupProperties>(PopupNameEnum.OpenBoxPopup).GachaBoxVO;
            Assert.Equal(Spot(101).Definition.BoxBeforeUnlock, gachaBox.Definition.Id);
            Assert.NotEmpty(gachaBox.CardList);
        }

        [Fact]
        public void TheSeagullComesBackWhenItsTimerEndsAndGivesSoftCurrency()
        {
            var collectables = Get<CollectablesService>();
            var ready = new List<CollectablesType>();
            Get<CollectableReadyToSpawnSignal>().Listen(p => ready.Add(p.CollectablesType));
            // The seagull can't spawn before level 2. Once spawned it can't spawn again until its
            // timer ends.
            Assert.False(collectables.CanSpawnCollectable(CollectablesType.SEAGULL));
            ReachLevel(2);
            Assert.True(collectables.CanSpawnCollectable(CollectablesType.SEAGULL));

            collectables.SpawnSeagul();
            Assert.False(collectables.CanSpawnCollectable(CollectablesType.SEAGULL));
            Get<CollectCollectableSignal>().Fire(new CollectCollectableSignal.Parameter(CollectablesType.SEAGULL));
            // Collecting it grants 1 or 2 SC.
            Assert.InRange(Currency(CurrencyType.SC), 1, 2);

            // The cooldown timer is keyed by the collectable type's name. Ending it fires exactly
            // one ready signal and allows a new spawn.
            Get<TimerService>().FinishTimer("CollectablesType_SEAGULL");
            Assert.Equal(new List<CollectablesType> { CollectablesType.SEAGULL }, ready);
            Assert.True(collectables.CanSpawnCollectable(CollectablesType.SEAGULL));
        }

        [Fact]
        public void TheVideoBottleComesOnlyWhenARewardedVideoIsAvailable()
        {
            var collectables = Get<CollectablesService>();
            ReachLevel(2);
            // Level 2 alone is not enough, because no rewarded video is available yet.
            Assert.False(collectables.CanSpawnCollectable(CollectablesType.VIDEO_BOTTLE));

            // Every currency is recorded first, because the payout's currency type is known only
            // from the granted product.
            var before = Enum.GetValues(typeof(CurrencyType)).Cast<CurrencyType>().ToDictionary(type => type, Currency);
            var granted = new List<ProductGrantedSignal.Parameter>();
            Get<ProductGrantedSignal>().Listen(granted.Add);
            // Set inside try/finally, so the flag is switched off again even when an assertion
            // fails.
            Advertisement.StandInVideoAvailable = true;
            try
            {
                Assert.True(collectables.CanSpawnCollectable(CollectablesType.VIDEO_BOTTLE));
                collectables.SpawnVideoBottle();
                Assert.False(collectables.CanSpawnCollectable(CollectablesType.VIDEO_BOTTLE));
                Get<CollectCollectableSignal>().Fire(new CollectCollectableSignal.Parameter(CollectablesType.VIDEO_BOTTLE));
                // Two frames let the video and the product grant finish.
                Frames(2);
            }
            finally
            {
                Advertisement.StandInVideoAvailable = false;
            }
            ProductDefinition bottle = Assert.Single(granted).ProductDefinition;
            Assert.Equal(ProductIds.LOCAL_PACKACGE_VIDEO_BOTTLE, bottle.ProductId);
            // The payout item id is read as a CurrencyType, and exactly its amount must have been
            // added to that currency.
            var payout = (CurrencyType)bottle.Payout.Item.ItemId;
            Assert.Equal(before[payout] + bottle.Payout.Item.Amount, Currency(payout));
        }
    }
}
