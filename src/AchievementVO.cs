/*
 * Holds one achievement's definition and its changing progress; IsComplete treats REWARD_PENDING
 * as complete, so reaching the target counts before the reward is collected.
 */
namespace Briletec
{
    public class AchievementVO
    {
        public AchievementType AchievementType;
        public AchievementId AchievementId;
        public int TargetId;
        public int CounterTarget;
        public AchievementId PreConditionId;
        public ProductItem Reward;
        public AchievementStatusEnum Status;
        public int Counter;

        public bool IsComplete()
        {
            return (Status == AchievementStatusEnum.COMPLETE || Status== AchievementStatusEnum.REWARD_PENDING);
        }
    }
}
