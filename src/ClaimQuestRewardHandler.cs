/*
 * Claims a quest reward only while the quest is in the reward-pending state. It closes the quest
 * first, then grants at most one reward: a positive gacha box id opens that box, otherwise a
 * non-negative fishground id unlocks that fishground in the quest's spot.
 */
using Zenject;

namespace Briletec
{
    public class ClaimQuestRewardHandler
    {
        [Inject]
        private QuestService questService;
        [Inject]
        private OpenGachaBoxSignal openGachaBoxSignal;
        [Inject]
        private UnlockFishgroundSignal unlockFishgroundSignal;

        public void Execute(QuestVO questVO)
        {
            if (questVO.QuestStatus == QuestStatusEnum.REWARD_PENDING)
            {
                questService.CloseQuest(questVO);

                // The two checks differ: a gacha box id of 0 means no box, while fishground id 0
                // is a valid target; a quest with both rewards set gets only the box.
                if (questVO.Definiton.RewardGachaBox > 0)
                {
                    openGachaBoxSignal.Fire(new OpenGachaBoxSignal.Parameter(questVO.Definiton.RewardGachaBox));
                }
                else if(questVO.Definiton.RewardUnlockFishGround >= 0)
                {
                    unlockFishgroundSignal.Fire(new UnlockFishgroundSignal.Parameter(questVO.SpotId, questVO.Definiton.RewardUnlockFishGround));
                }
            }
        }
    }
}
