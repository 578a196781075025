/*
 * Turns game events into achievement progress by calling AchievementService counters. Initialize
 * subscribes to the catch-result and equipment-set signals, so it must run before those signals
 * fire. OnPerfectRun is public and must be called directly by other code. Each handler fetches the
 * open achievements fresh and updates only those whose type and TargetId match the event; the
 * rules for counters and completion live in AchievementService.
 */
using System.Collections.Generic;
using Zenject;

namespace Briletec
{
    public class  AchievementObserverService: IInitializable
    {

        [Inject]
        private AchievementService achievementService;

        [Inject]
        private FishService fishService;

        [Inject]
        private CatchFishResultSignal catchFishResultSignal;


        [Inject]
        private EquipmentSetUpdatedSignal equipmentSetUpdatedSignal;

        public void Initialize()
        {
            catchFishResultSignal.Listen(OnCatchFishResult);
            equipmentSetUpdatedSignal.Listen(OnEquipmentSetUpdated);
        }

        public void InitialAchievementsCheck()
        {
            
        }

        private void OnCatchFishResult(CatchFishResultSignal.CatchFishResultVO catchFishResultVO)
        {
            // Failed catches change no achievement.
            if (!catchFishResultVO.Success)
            {
                return;
            }

            FishLevelItem fishLevelItem = catchFishResultVO.FishLevelItem;
            FishVO fishVO = fishLevelItem.FishVO;
            // Both totals are read once, before the loop, and used as absolute values; SetCounter
            // ignores a total that has not changed.
            int caughtfish = fishService.FishCaught();
            int discoveredfish = fishService.FishDiscovered();

            // Open achievements include later chain tiers that are still hidden, so those tiers
            // also gain progress before they become visible.
            List<AchievementVO> openlist = achievementService.GetOpenAchievements();
            foreach (AchievementVO achievementVO in openlist)
            {
               switch (achievementVO.AchievementType)
                {
                    case AchievementType.CATCH_BOSSFISH:
                        if (achievementVO.TargetId==fishVO.Definition.Id)
                        {
                            // Each matching boss catch adds one, and the service stops counting
                            // once the entry leaves OPEN.
                            achievementService.AddToCounter(achievementVO, 1);
                        }
                        break;
                    case AchievementType.CATCH_FISH_COUNT:

                        // Count tiers take the running total instead of adding to it, so every
                        // open tier holds the same number.
                        achievementService.SetCounter(achievementVO, caughtfish);
                        break;
                    case AchievementType.CATCH_FISH_DIFFERENT:
                        achievementService.SetCounter(achievementVO, discoveredfish);
                        break;
                    case AchievementType.CATCH_FISH_RARITY:
                        if (achievementVO.TargetId == (int)fishVO.Rarity)
                        {
                            achievementService.AddToCounter(achievementVO, 1);
                        }
                        break;
                    case AchievementType.CATCH_FISH_SIZE:
                        if (achievementVO.TargetId == (int)fishLevelItem.FishSizeCategory)
                        {
                            achievementService.AddToCounter(achievementVO, 1);
                        }
                        break;
                    case AchievementType.COMPLETE_COLLECTION:
                        // The collection check runs only when the caught fish belongs to the
                        // entry's environment; a fish in category 2 checks only
                        // COMPLETE_COLLECTION_FOREST.
                        if (achievementVO.TargetId == (int)fishVO.Definition.EnvironmentCategory)
                        {
                            List<FishVO> fishLIst = fishService.GetFishList((EnvironmentCategoryEnum)achievementVO.TargetId);
                            // Counts the fish in that environment whose collection card is still
                            // locked. Zero means the whole collection is unlocked, and the counter
                            // is then set to 1, its target.
                            int fishMissig = fishLIst.FindAll(f => f.CollectionCard.IsUnlocked == false).Count;
                            if (fishMissig == 0)
                            {
                                achievementService.SetCounter(achievementVO, 1);
                            }
                        }
                        break;
              
                }

            }
        }

        /// <summary>
        /// Completes the GET_SET entry whose TargetId equals the updated set's environment
        /// category; other open achievements are untouched.
        /// </summary>
        private void OnEquipmentSetUpdated( EquipmentSetVO equipmentSetVO)
        {
            List<AchievementVO> openlist = achievementService.GetOpenAchievements();
            foreach (AchievementVO achievementVO in openlist)
            {
                if (achievementVO.AchievementType == AchievementType.GET_SET)
                {
                    if (achievementVO.TargetId == (int)equipmentSetVO.EnvironmentCategory)
                    {
                        achievementService.SetCounter(achievementVO, 1);
                    }
                  
                }
            }

        }



        /// <summary>
        /// Adds one to every open perfect-run tier at once, so the count toward tier 2 includes
        /// runs made while tier 1 was still open.
        /// </summary>
        public void OnPerfectRun()
        {
            List<AchievementVO> openlist = achievementService.GetOpenAchievements();
            foreach (AchievementVO achievementVO in openlist)
            {
                if (achievementVO.AchievementType == AchievementType.PERFECT_RUN)
                {
                    achievementService.AddToCounter(achievementVO, 1);
                }
            }
        }



    }
}
