using Briletec.Persistence;

namespace Briletec
{
    /// <summary>
    /// One counter quest of a timed quest list. It starts OPEN, becomes REWARD_PENDING once the
    /// counter reaches the target, and COMPLETE when its reward is collected.
    /// </summary>
    public class TimedQuestItemVO
    {
        public TimedQuestTypeEnum TimedQuestType;
        public int CounterTarget;
        public int Counter;
        /// <summary>
        /// Fish id, rarity or size category the quest counts, depending on TimedQuestType.
        /// </summary>
        public int CounterSpecificId;
        public ProductItem Reward;
        public QuestStatusEnum QuestStatus;
        /// <summary>
        /// Set by the list the item is added to.
        /// </summary>
        public TimedQuestCategoryEnum TimedQuestCategory;

        public TimedQuestItemVO()
        {
        }

        public string GetCounterTextString()
        {
            return L10N.GetTextId("Common_CounterWithMax", Counter, CounterTarget);
        }

        public void FillFromPO(TimedQuestItemPO po)
        {
            TimedQuestType = (TimedQuestTypeEnum)po.Type;
            QuestStatus = (QuestStatusEnum)po.Status;
            CounterTarget = po.CounterTarget;
            Counter = po.Counter;
            CounterSpecificId = po.CounterId;
            Reward = new ProductItem().FillFromPO(po.Reward);
        }

        public TimedQuestItemPO GetPO()
        {
            TimedQuestItemPO po = new TimedQuestItemPO
            {
                Type = (int)TimedQuestType,
                Status = (int)QuestStatus,
                CounterTarget = CounterTarget,
                Counter = Counter,
                CounterId = CounterSpecificId,
                Reward = Reward.GetPO()
            };
            return po;
        }
    }
}
