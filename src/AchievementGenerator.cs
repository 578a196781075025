/*
 * Builds the fixed table of achievement definitions, keyed by id, that AchievementService loads in
 * InitDefinitions. GenerateAchievments calls the private AddAchievement helper once per entry.
 * Each call wraps its arguments in a new AchievementVO that starts OPEN with a zero counter and a
 * currency reward of item 101 in the given amount. Entries with a precondition form chains in
 * which each tier names the previous one, and AchievementService.IsVisible uses that link to hide
 * a later tier until the earlier one is complete.
 */
using System.Collections.Generic;

namespace Briletec
{
    public class AchievementGenerator
    {
        /// <summary>
        /// Creates new VO instances on every call, so each caller gets its own counters and
        /// statuses to change.
        /// </summary>
        public Dictionary<AchievementId, AchievementVO> GenerateAchievments()
        {
            Dictionary<AchievementId, AchievementVO> result = new Dictionary<AchievementId, AchievementVO>();

            //boss
            AddAchievement(result, AchievementType.CATCH_BOSSFISH, AchievementId.CATCH_BOSSFISH_100, 1099, 1, AchievementId.NONE, 1);

            AddAchievement(result, AchievementType.CATCH_BOSSFISH, AchievementId.CATCH_BOSSFISH_101, 1050, 1, AchievementId.NONE, 1);
            AddAchievement(result, AchievementType.CATCH_BOSSFISH, AchievementId.CATCH_BOSSFISH_102, 1051, 1, AchievementId.NONE, 1);
            AddAchievement(result, AchievementType.CATCH_BOSSFISH, AchievementId.CATCH_BOSSFISH_103, 1150, 1, AchievementId.NONE, 2);
            AddAchievement(result, AchievementType.CATCH_BOSSFISH, AchievementId.CATCH_BOSSFISH_104, 1151, 1, AchievementId.NONE, 2);
            AddAchievement(result, AchievementType.CATCH_BOSSFISH, AchievementId.CATCH_BOSSFISH_105, 1052, 1, AchievementId.NONE, 3);
            AddAchievement(result, AchievementType.CATCH_BOSSFISH, AchievementId.CATCH_BOSSFISH_106, 1250, 1, AchievementId.NONE, 3);
            AddAchievement(result, AchievementType.CATCH_BOSSFISH, AchievementId.CATCH_BOSSFISH_107, 1152, 1, AchievementId.NONE, 4);
            AddAchievement(result, AchievementType.CATCH_BOSSFISH, AchievementId.CATCH_BOSSFISH_108, 1251, 1, AchievementId.NONE, 4);
            AddAchievement(result, AchievementType.CATCH_BOSSFISH, AchievementId.CATCH_BOSSFISH_109, 1053, 1, AchievementId.NONE, 5);
            AddAchievement(result, AchievementType.CATCH_BOSSFISH, AchievementId.CATCH_BOSSFISH_110, 1252, 1, AchievementId.NONE, 5);

            //total fish caught

            AddAchievement(result, AchievementType.CATCH_FISH_COUNT, AchievementId.CATCH_FISH_COUNT_1, 0, 100, AchievementId.NONE, 1);
            AddAchievement(result, AchievementType.CATCH_FISH_COUNT, AchievementId.CATCH_FISH_COUNT_2, 0, 250, AchievementId.CATCH_FISH_COUNT_1, 2);
            AddAchievement(result, AchievementType.CATCH_FISH_COUNT, AchievementId.CATCH_FISH_COUNT_3, 0, 500, AchievementId.CATCH_FISH_COUNT_2, 5);
            AddAchievement(result, AchievementType.CATCH_FISH_COUNT, AchievementId.CATCH_FISH_COUNT_4, 0, 1000, AchievementId.CATCH_FISH_COUNT_3, 10);

            // Different-fish tiers track the discovered fish count against targets of 20, 40 and
            // 60, and chain the same way as the count tiers.
            AddAchievement(result, AchievementType.CATCH_FISH_DIFFERENT, AchievementId.CATCH_FISH_DIFFERENT_1, 0, 20, AchievementId.NONE, 1);
            AddAchievement(result, AchievementType.CATCH_FISH_DIFFERENT, AchievementId.CATCH_FISH_DIFFERENT_2, 0, 40, AchievementId.CATCH_FISH_DIFFERENT_1, 5);
            AddAchievement(result, AchievementType.CATCH_FISH_DIFFERENT, AchievementId.CATCH_FISH_DIFFERENT_3, 0, 60, AchievementId.CATCH_FISH_DIFFERENT_2, 10);

           
            //rarity
            AddAchievement(result, AchievementType.CATCH_FISH_RARITY, AchievementId.CATCH_FISH_RARITY_RARE, 1, 1, AchievementId.NONE, 1);
            AddAchievement(result, AchievementType.CATCH_FISH_RARITY, AchievementId.CATCH_FISH_RARITY_EPIC, 2, 1, AchievementId.NONE, 1);

            //size
            AddAchievement(result, AchievementType.CATCH_FISH_SIZE, AchievementId.CATCH_FISH_SIZE_C, 1, 1, AchievementId.NONE, 1);
            AddAchievement(result, AchievementType.CATCH_FISH_SIZE, AchievementId.CATCH_FISH_SIZE_B, 2, 1, AchievementId.NONE, 1);
            AddAchievement(result, AchievementType.CATCH_FISH_SIZE, AchievementId.CATCH_FISH_SIZE_A, 3, 1, AchievementId.NONE, 2);
            AddAchievement(result, AchievementType.CATCH_FISH_SIZE, AchievementId.CATCH_FISH_SIZE_S, 4, 1, AchievementId.NONE, 5);

            //Equipped set
            AddAchievement(result, AchievementType.GET_SET, AchievementId.GET_SET_FOREST, 2, 1, AchievementId.NONE, 1);
            AddAchievement(result, AchievementType.GET_SET, AchievementId.GET_SET_ARCTIC, 3, 1, AchievementId.NONE, 5);

            //complete collection

            AddAchievement(result, AchievementType.COMPLETE_COLLECTION, AchievementId.COMPLETE_COLLECTION_TROPICAL, 1, 1, AchievementId.NONE, 10);
            AddAchievement(result, AchievementType.COMPLETE_COLLECTION, AchievementId.COMPLETE_COLLECTION_FOREST, 2, 1, AchievementId.NONE, 10);
            AddAchievement(result, AchievementType.COMPLETE_COLLECTION, AchievementId.COMPLETE_COLLECTION_ARCTIC, 3, 1, AchievementId.NONE, 10);
          
            //perfect runs

            AddAchievement(result, AchievementType.PERFECT_RUN, AchievementId.PERFECT_RUN_1, 0, 10, AchievementId.NONE, 1);
            AddAchievement(result, AchievementType.PERFECT_RUN, AchievementId.PERFECT_RUN_2, 0, 100, AchievementId.PERFECT_RUN_1, 5);
            AddAchievement(result, AchievementType.PERFECT_RUN, AchievementId.PERFECT_RUN_3, 0, 250, AchievementId.PERFECT_RUN_2, 10);

            return result;
        }


        /// <summary>
        /// Dictionary.Add throws if an id is added twice, so every AchievementId in the table must
        /// be unique.
        /// </summary>
        private static void AddAchievement(Dictionary<AchievementId, AchievementVO> achievementDict,
            AchievementType achievementType, AchievementId achievementId, int targetId, int counterTarget, AchievementId preConditionId, int reward)
        {
            // The reward always pays currency item 101; the reward argument sets only its amount.
            AchievementVO achievementVO = new AchievementVO
            {
                AchievementType = achievementType,
                AchievementId = achievementId,
                TargetId = targetId,
                CounterTarget = counterTarget,
                PreConditionId = preConditionId,
                Reward = new ProductItem
                {
                    ItemType = ItemTypeEnum.CURRENCY,
                    ItemId = 101,
                    Amount = reward
                },
                Status = AchievementStatusEnum.OPEN,
                Counter = 0
            };
            achievementDict.Add(achievementId,achievementVO);
        }
    }
}
