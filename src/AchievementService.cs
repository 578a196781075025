/*
 * Holds the live achievement table and makes every change to it, saving through the
 * PersistentModel base class. InitDefinitions must run before FillFromPO, because loading only
 * updates entries already present in AchievementList. An entry moves from OPEN to REWARD_PENDING
 * once its counter reaches its target, then to COMPLETE when CollectReward grants the reward. Each
 * state change fires AchievementUpdatedSignal and saves the model.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using Briletec.Persistence;


namespace Briletec
{
    public class AchievementService : PersistentModel<AchievementServicePO>
    {
        /// <summary>
        /// InitDefinitions replaces the whole dictionary; until then it is empty, so queries see no
        /// achievements.
        /// </summary>
        public Dictionary<AchievementId, AchievementVO> AchievementList = new Dictionary<AchievementId, AchievementVO>();

        [Zenject.InjectAttribute]
        private AchievementUpdatedSignal achievementUpdatedSignal;

        [Zenject.InjectAttribute]
        private ProductService productService;

        [Zenject.InjectAttribute]
        private TrackingService trackingService;



        public void InitDefinitions()
        {
            AchievementGenerator achievementGenerator = new AchievementGenerator();
            AchievementList = achievementGenerator.GenerateAchievments();
        }


        /// <summary>
        /// Visibility is not checked here, so entries with an incomplete precondition are included;
        /// REWARD_PENDING counts as complete and is excluded.
        /// </summary>
        public List<AchievementVO> GetOpenAchievements()
        {
            return AchievementList.Values.Where(achievementVO => !achievementVO.IsComplete()).ToList();
        }

        public int CompletedAchievementCount
        {
            get
            {
                return AchievementList.Values.Count(a => a.IsComplete());
            }
        }


        public int TotalAchievementCount
        {
            get{
                return AchievementList.Values.Count;
            }
        }


        public AchievementVO GetAchievementVO(AchievementId achievementId)
        {
            AchievementList.TryGetValue(achievementId, out AchievementVO achievementVO);
            return achievementVO;
        }

        /// <summary>
        /// Entries without a precondition are always visible. Otherwise the preceding tier must be
        /// pending or collected, and a precondition id missing from the table hides the entry.
        /// </summary>
        public bool IsVisible(AchievementVO achievementVO)
        {
            if (achievementVO.PreConditionId == AchievementId.NONE)
            {
                return true;
            }

            AchievementVO result = GetAchievementVO(achievementVO.PreConditionId);
            return result != null && result.IsComplete();

        }


        /// <summary>
        /// Acts only on OPEN entries and only when the value changes, so repeating the same total
        /// fires no signal and causes no save.
        /// </summary>
        public void SetCounter(AchievementVO achievementVO, int value)
        {
     
                if (achievementVO.Status == AchievementStatusEnum.OPEN)
                {
                    if (achievementVO.Counter != value)
                    {
                        achievementVO.Counter = value;
                        CheckComplete(achievementVO);
                        achievementUpdatedSignal.Fire(achievementVO);
                        PersistModel();
                    }
               
                }
          
        }



        /// <summary>
        /// Unlike SetCounter, this fires and saves for any open entry, even when value is 0.
        /// </summary>
        public void AddToCounter(AchievementVO achievementVO, int value)
        {
            if (achievementVO.Status == AchievementStatusEnum.OPEN)
            {
              
                    achievementVO.Counter = achievementVO.Counter + value;
                    CheckComplete(achievementVO);
                    achievementUpdatedSignal.Fire(achievementVO);
                    PersistModel();
          
            }
        }

        /// <summary>
        /// Clamps the counter to the target, so a total of 250 on a target of 100 is stored as 100.
        /// Completion is tracked once per entry, because later updates see a status that is no
        /// longer OPEN.
        /// </summary>
        private void CheckComplete(AchievementVO achievementVO)
        {
            if (achievementVO.Counter >= achievementVO.CounterTarget)
            {
                //making this agnostic of the meaning of the counter
                achievementVO.Status = AchievementStatusEnum.REWARD_PENDING;
                achievementVO.Counter = achievementVO.CounterTarget;
                trackingService.TrackCompleteAchievement(achievementVO.AchievementId);
            }
        }

        /// <summary>
        /// Only pending rewards are granted, so a second call after collection does nothing.
        /// </summary>
        public void CollectReward( AchievementVO achievementVO)
        {
            if (achievementVO.Status == AchievementStatusEnum.REWARD_PENDING)
            {
                achievementVO.Status = AchievementStatusEnum.COMPLETE;
                productService.GrantProductItem(achievementVO.Reward,true);
                achievementUpdatedSignal.Fire(achievementVO);
                PersistModel();
            }
        }

        /// <summary>
        /// Returns the number of entries waiting for collection, not a list.
        /// </summary>
        public int GetPendingAchievements()
        {
            return AchievementList.Values.Count(a => a.Status == AchievementStatusEnum.REWARD_PENDING);
        }

        /// <summary>
        /// Only entries with a positive counter are saved; the rest keep their generated defaults
        /// when loaded.
        /// </summary>
        public override AchievementServicePO GetPO()
        {
            AchievementServicePO po = new AchievementServicePO();
            foreach (AchievementVO achievementVO in AchievementList.Values)
            {
                if (achievementVO.Counter > 0)
                {
                    AchievementPO vo = new AchievementPO
                    {
                        Id = (int)achievementVO.AchievementId,
                        Status = (int)achievementVO.Status,
                        Counter = achievementVO.Counter
                    };
                    po.AchievementLists.Add(vo);
                }
            }
            return po;
        }

        /// <summary>
        /// Saved ids that are not in the current table are skipped. Status and counter are restored
        /// as stored, without checking completion again.
        /// </summary>
        public override void FillFromPO(AchievementServicePO po)
        {
            foreach (AchievementPO archievementPO in po.AchievementLists)
            {
                AchievementList.TryGetValue((AchievementId)archievementPO.Id, out AchievementVO achievementVO);
                if (achievementVO != null)
                {
                    achievementVO.Status = (AchievementStatusEnum)archievementPO.Status;
                    achievementVO.Counter = archievementPO.Counter;

                }
            }
        }

    }
}
