/*
 * Checks the activity chest, achievements and title data special events by firing catches and
 * advancing the game, with SaveAndBoot to show that state survives a reboot. Catch sends a fixed
 * fish straight through CatchFishSignal, skipping the fight, and ToLevel sets XP to a level's
 * threshold. BootWithSpecialEvents rewrites the title data in a copied data folder and points the
 * streaming assets variable at it for a single Boot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Briletec.Tests
{
    public class EventsTests : GameTest
    {
        /// <summary>
        /// Fish 1098 of spot 100, size 10 in category B; the success flag picks a won or lost
        /// catch, and the retry flag is always false.
        /// </summary>
        private static void Catch(bool success = true)
        {
            FishLevelItem fish = new FishLevelItem { SpotId = 100, FishVO = Get<FishService>().GetFish(1098), FishSizeCategory = FishSizeCategoryEnum.B, Size = 10f };
            Get<CatchFishSignal>().Fire(new CatchFishSignal.Parameter(fish, success, false));
        }

        private static void ToLevel(int level)
        {
            // Sets XP to exactly the given level's threshold.
            Get<PlayerService>().SetXp(Get<PlayerService>().GetPlayerLevelDefinition(level).XpForLevel);
        }

        private void SaveAndBoot()
        {
            // Pausing the application is the save step here; one frame lets it run before Boot
            // loads the game again.
            EngineLoop.SendApplicationPause(true);
            Frames(1);
            Boot();
        }

        [Fact]
        public void SuccessfulCatchesFillTheActivityChestWhichIsCollectedIntoItsBox()
        {
            PlayThroughTheLessons();
            ToLevel(2);
            // Runs ACTIVITY_CHEST_TARGET + 1 times, one catch past the target, and the counter is
            // expected to stop at the target; with a target of 10, eleven catches read 10.
            for (int i = 0; i <= BalancingValues.ACTIVITY_CHEST_TARGET; i++)
            {
                Catch();
            }
            SaveAndBoot();
            ActivityChestService chest = Get<ActivityChestService>();
            Assert.Equal(BalancingValues.ACTIVITY_CHEST_TARGET, chest.ActivityChestCounter);

            int box = 0;
            // Records the box id that collecting opens, so it can be compared with
            // ACTIVITY_CHEST_REWARD_BOX.
            Get<OpenGachaBoxSignal>().Listen(p => box = p.GachaBoxId);
            chest.CollectReward();
            Assert.Equal(BalancingValues.ACTIVITY_CHEST_REWARD_BOX, box);
            Assert.Equal(0, chest.ActivityChestCounter);
        }

        [Fact]
        public void FailedCatchesAndPlayersBelowLevelTwoDoNotFillTheChestWhichIsNotCollectedBeforeItIsFull()
        {
            ActivityChestService chest = Get<ActivityChestService>();
            // This first catch is made below level 2, and the one after the level-up fails;
            // neither is expected to fill the chest.
            Catch();
            ToLevel(2);
            Catch(false);
            Assert.Equal(0, chest.ActivityChestCounter);

            // One catch at level 2 brings the chest to 1, short of the target, so CollectReward
            // opens no box and leaves the counter as it is.
            Catch();
            bool opened = false;
            Get<OpenGachaBoxSignal>().Listen(p => opened = true);
            chest.CollectReward();
            Assert.False(opened);
            Assert.Equal(1, chest.ActivityChestCounter);
        }

        [Fact]
        public void CatchesSetsAndPerfectRunsReachAchievementsWhoseRewardIsCollected()
        {
            PlayThroughTheLessons();
            AchievementService achievements = Get<AchievementService>();
            Catch();
            // Granting the forest equipment set is expected to complete GET_SET_FOREST.
            Get<ProductService>().GrantProductItem(new ProductItem(ItemTypeEnum.EQUIPMENT_SET, (int)EnvironmentCategoryEnum.FOREST), false);
            for (int i = 0; i < 10; i++)
            {
                Get<AchievementObserverService>().OnPerfectRun();
            }
            Assert.Equal(1, achievements.GetAchievementVO(AchievementId.CATCH_FISH_COUNT_1).Counter);
            Assert.Equal(AchievementStatusEnum.REWARD_PENDING, achievements.GetAchievementVO(AchievementId.CATCH_FISH_SIZE_B).Status);
            Assert.Equal(AchievementStatusEnum.REWARD_PENDING, achievements.GetAchievementVO(AchievementId.GET_SET_FOREST).Status);
            Assert.Equal(AchievementStatusEnum.REWARD_PENDING, achievements.GetAchievementVO(AchievementId.PERFECT_RUN_1).Status);

            int hc = Get<CurrencyService>().GetCurrency(CurrencyType.HC).Amount;
            // The PERFECT_RUN_1 reward is expected to be 1 HC, and both it and the COMPLETE status
            // have to survive a save and reboot.
            achievements.CollectReward(achievements.GetAchievementVO(AchievementId.PERFECT_RUN_1));
            SaveAndBoot();
            Assert.Equal(hc + 1, Get<CurrencyService>().GetCurrency(CurrencyType.HC).Amount);
            Assert.Equal(AchievementStatusEnum.COMPLETE, Get<AchievementService>().GetAchievementVO(AchievementId.PERFECT_RUN_1).Status);
        }

        [Fact]
        public void FailedCatchesCountTowardNoAchievementAndARewardIsPaidOnce()
        {
            AchievementService achievements = Get<AchievementService>();
            Catch(false);
            Assert.Equal(0, achievements.GetAchievementVO(AchievementId.CATCH_FISH_SIZE_B).Counter);

            Catch();
            int hc = Get<CurrencyService>().GetCurrency(CurrencyType.HC).Amount;
            AchievementVO size = achievements.GetAchievementVO(AchievementId.CATCH_FISH_SIZE_B);
            // Collecting twice pays once: HC rises by exactly one reward amount.
            achievements.CollectReward(size);
            achievements.CollectReward(size);
            Assert.Equal(hc + size.Reward.Amount, Get<CurrencyService>().GetCurrency(CurrencyType.HC).Amount);
        }

        [Fact]
        public void TitleDataEventsStartForTheirPlayersAndEndOnTheirTimers()
        {
            // The prime time event ends four seconds from now, so the test can watch it start and
            // then stop.
            DateTime end = DateTime.Now.AddSeconds(4);
            BootWithSpecialEvents(end);
            SpecialEventsService events = Get<SpecialEventsService>();
            // Both events are listed, but none is running yet at the starting level.
            Assert.Equal(2, events.EventList.Count);
            Assert.Empty(events.RunningEvents);

            ToLevel(3);
            // A little over a second of real time passes before the next frame.
            Thread.Sleep(1100);
            Frames(1);
            Assert.Equal(SpecialEventType.PrimeTime, Assert.Single(events.RunningEvents).EventType);
            Assert.True(Get<TimerService>().HasTimer("SpecialEventTimerId_PrimeTime"));
            // While prime time runs, the test expects the first HC shop package id to end in
            // ".p100".
            Assert.EndsWith(".p100", Get<ShopService>().GetShopPackageHcList()[0]);

            // Sleeps until 200 ms past the end time; the next frame then lets the event stop and
            // its timer go.
            Thread.Sleep(end - DateTime.Now + TimeSpan.FromMilliseconds(200));
            Frames(1);
            Assert.Empty(events.RunningEvents);
            Assert.False(Get<TimerService>().HasTimer("SpecialEventTimerId_PrimeTime"));
            // With the event over, the first HC package is the regular one again.
            Assert.Equal(ProductIds.REAL_MONEY_PACKAGE_HCPACKAGE_1, Get<ShopService>().GetShopPackageHcList()[0]);
            Assert.Empty(EngineLoop.Exceptions);
        }

        /// <summary>
        /// Boots again on a copy of the data folder whose title data holds a prime time event that
        /// ends at primeTimeEnd and an artifact event running for an hour.
        /// </summary>
        private void BootWithSpecialEvents(DateTime primeTimeEnd)
        {
            // The edit to TitleData.json is made on a copy, so the data other tests boot with is
            // left alone.
            string assets = CopyDataFolder();

            const string format = "yyyy-MM-dd HH:mm:ss";
            // Both events started an hour ago, so both windows are already open at boot.
            string start = DateTime.Now.AddHours(-1).ToString(format);
            // Each EventInfo is itself a JSON string, so it ends up nested inside the serialized
            // event list.
            var specialEvents = new { Events = new[]
            {
                new { Id = 100, Inst = 1, Start = start, End = primeTimeEnd.ToString(format), IsOver = false, EventInfo = "{\"Bonus\":100}" },
                new { Id = 101, Inst = 1, Start = start, End = DateTime.Now.AddHours(1).ToString(format), IsOver = false, EventInfo = "{\"Pieces\":5}" }
            } };
            // Title data maps strings to strings, so SpecialEvents is stored as a serialized JSON
            // string within it.
            var titleData = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path.Combine(assets, "PlayFab", "TitleData.json")));
            titleData["SpecialEvents"] = JsonConvert.SerializeObject(specialEvents);
            File.WriteAllText(Path.Combine(assets, "PlayFab", "TitleData.json"), JsonConvert.SerializeObject(titleData));

            // The old value is restored in finally, so later boots read the usual data folder even
            // if Boot throws.
            string previous = Environment.GetEnvironmentVariable("BRILETEC_STREAMING_ASSETS_PATH");
            Environment.SetEnvironmentVariable("BRILETEC_STREAMING_ASSETS_PATH", assets);
            try
            {
                Boot();
            }
            finally
            {
                Environment.SetEnvironmentVariable("BRILETEC_STREAMING_ASSETS_PATH", previous);
            }
        }
    }
}
