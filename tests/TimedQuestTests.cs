/*
 * Checks the daily challenge by firing catch results for the fish each quest counts, then
 * collecting rewards and letting the challenge timer run out. Catch builds a size B fish item for
 * a fish id and reports it as caught through CatchFishResultSignal. The first test sets the player
 * to level two first; the second shows that at the starting level a matching catch leaves the
 * quest counter untouched.
 */
using Xunit;

namespace Briletec.Tests
{
    public class TimedQuestTests : GameTest
    {
        private static void Catch(int fishId)
        {
            // The size class is fixed at B; the quests are matched through the fish id taken from
            // CounterSpecificId.
            FishLevelItem fish = new FishLevelItem { FishVO = Get<FishService>().GetFish(fishId), FishSizeCategory = FishSizeCategoryEnum.B };
            Get<CatchFishResultSignal>().Fire(new CatchFishResultSignal.CatchFishResultVO(fish, true, false));
        }

        [Fact]
        public void CatchesFinishTheDailyChallengeWhoseRewardIsCollectedAndWhichRenewsWhenItsTimerEnds()
        {
            TimedQuestService service = Get<TimedQuestService>();
            // Setting XP to the level two threshold puts the player at level two.
            Get<PlayerService>().SetXp(Get<PlayerService>().GetPlayerLevelDefinition(2).XpForLevel);
            TimedQuestListVO challenge = service.GetTimedQuestList(TimedQuestCategoryEnum.DAILY_CHALLENGE);
            Assert.NotEmpty(challenge.QuestList);

            // Each quest gets exactly its target number of catches of its fish, after which the
            // whole challenge awaits reward collection.
            foreach (TimedQuestItemVO item in challenge.QuestList)
            {
                for (int i = 0; i < item.CounterTarget; i++)
                {
                    Catch(item.CounterSpecificId);
                }
            }
            Assert.Equal(QuestStatusEnum.REWARD_PENDING, challenge.QuestStatus);

            int sc = Get<CurrencyService>().GetCurrency(CurrencyType.SC).Amount;
            // Each quest's reward is collected, then the challenge's own, and the soft currency
            // grows.
            challenge.QuestList.ForEach(service.CollectReward);
            service.CollectReward(challenge);
            Assert.True(service.IsTimedQuestCompleteAndRewardsCollected(TimedQuestCategoryEnum.DAILY_CHALLENGE));
            Assert.True(Get<CurrencyService>().GetCurrency(CurrencyType.SC).Amount > sc);

            // Ending the challenge timer and running two frames replaces the challenge with a new,
            // open list object.
            Get<TimerService>().FinishTimer(challenge.TimerId);
            Frames(2);
            TimedQuestListVO renewed = service.GetTimedQuestList(TimedQuestCategoryEnum.DAILY_CHALLENGE);
            Assert.NotSame(challenge, renewed);
            Assert.Equal(QuestStatusEnum.OPEN, renewed.QuestStatus);
        }

        [Fact]
        public void PlayersBelowLevelTwoMakeNoProgress()
        {
            // At the starting level a catch of the first quest's fish leaves its counter at 0.
            TimedQuestItemVO item = Get<TimedQuestService>().GetTimedQuestList(TimedQuestCategoryEnum.DAILY_CHALLENGE).QuestList[0];
            Catch(item.CounterSpecificId);
            Assert.Equal(0, item.Counter);
        }
    }
}
