using System.Collections.Generic;
using System.Linq;
using Briletec.Persistence;

namespace Briletec
{
    /// <summary>
    /// The quests of one category with the reward for finishing them all. The list is OPEN until
    /// every quest has reached its target, then REWARD_PENDING, and COMPLETE once its reward is
    /// collected.
    /// </summary>
    public class TimedQuestListVO
    {
        public TimedQuestCategoryEnum TimedQuestCategory;
        public ProductItem Reward;
        public int RunTimeInDays;
        public QuestStatusEnum QuestStatus;
        public readonly List<TimedQuestItemVO> QuestList = new List<TimedQuestItemVO>();

        public TimedQuestListVO()
        {
        }

        /// <summary>
        /// One timer per category, so a new list of a category runs under the id of the old one.
        /// </summary>
        public string TimerId
        {
            get { return "TimedQuestTimerId_" + TimedQuestCategory; }
        }

        public void AddTimedQuestItemVO(TimedQuestItemVO timedQuestItemVO)
        {
            timedQuestItemVO.TimedQuestCategory = TimedQuestCategory;
            QuestList.Add(timedQuestItemVO);
        }

        /// <summary>
        /// True once every quest has reached its target, whether or not rewards were collected.
        /// </summary>
        public bool IsComplete()
        {
            return QuestList.All(quest => quest.QuestStatus != QuestStatusEnum.OPEN);
        }

        /// <summary>
        /// Moves an OPEN list whose quests are all done to REWARD_PENDING. True only on that move,
        /// so the completion is reported once.
        /// </summary>
        public bool CheckCompletion()
        {
            if (QuestStatus == QuestStatusEnum.OPEN && IsComplete())
            {
                QuestStatus = QuestStatusEnum.REWARD_PENDING;
                return true;
            }
            return false;
        }

        public int GetSumCounter()
        {
            return QuestList.Sum(quest => quest.Counter);
        }

        public int GetSumCounterTarget()
        {
            return QuestList.Sum(quest => quest.CounterTarget);
        }

        public string GetSumCounterText()
        {
            return L10N.GetTextId("Common_CounterWithMax", GetSumCounter(), GetSumCounterTarget());
        }

        public int GetTotalQuestCount()
        {
            return QuestList.Count;
        }

        /// <summary>
        /// Done means any status other than OPEN, pending rewards included.
        /// </summary>
        public int GetCompleteQuestCount()
        {
            return QuestList.Count(quest => quest.QuestStatus != QuestStatusEnum.OPEN);
        }

        /// <summary>
        /// Quests whose reward waits to be collected.
        /// </summary>
        public int GetPendingQuestCount()
        {
            return QuestList.Count(quest => quest.QuestStatus == QuestStatusEnum.REWARD_PENDING);
        }

        public string GetQuestCountText()
        {
            return L10N.GetTextId("Common_CounterWithMax", GetCompleteQuestCount(), GetTotalQuestCount());
        }

        public void FillFromPO(TimedQuestListPO po)
        {
            TimedQuestCategory = (TimedQuestCategoryEnum)po.TimedQuestCategory;
            QuestStatus = (QuestStatusEnum)po.QuestStatus;
            RunTimeInDays = po.RunTimeInDays;
            Reward = new ProductItem().FillFromPO(po.Reward);
            QuestList.Clear();
            foreach (TimedQuestItemPO timedQuestItemPO in po.QuestList)
            {
                TimedQuestItemVO timedQuestItemVO = new TimedQuestItemVO();
                timedQuestItemVO.FillFromPO(timedQuestItemPO);
                AddTimedQuestItemVO(timedQuestItemVO);
            }
        }

        public TimedQuestListPO GetPO()
        {
            TimedQuestListPO po = new TimedQuestListPO
            {
                TimedQuestCategory = (int)TimedQuestCategory,
                QuestStatus = (int)QuestStatus,
                RunTimeInDays = RunTimeInDays,
                Reward = Reward.GetPO()
            };
            foreach (TimedQuestItemVO timedQuestItemVO in QuestList)
            {
                po.QuestList.Add(timedQuestItemVO.GetPO());
            }
            return po;
        }
    }
}
