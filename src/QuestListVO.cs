/*
 * Groups the quests of one spot and derives counts and a completion rate from their statuses.
 */
using System.Collections.Generic;
using System.Linq;

namespace Briletec
{
    public class QuestListVO
    {
        public readonly int SpotId;
        public readonly List<QuestVO> QuestList;

        public QuestListVO(int spotId, List<QuestVO> questList)
        {
            SpotId = spotId;
            QuestList = questList;
        }

        public float GetCompleteionRate()
        {
            // Any status other than OPEN counts as done, so four quests with one COMPLETE and one
            // REWARD_PENDING give 2/4 = 0.5. An empty list gives 0f/0, which is NaN.
            return (float) GetCompletedQuestCount() / GetTotalQuestCount();
        }
        
        public int GetTotalQuestCount()
        {
            return QuestList.Count;
        }
        
        public int GetCompletedQuestCount()
        {
            return QuestList.Count(quest => quest.QuestStatus != QuestStatusEnum.OPEN);
        }

        public int GetPendingQuestRewardCount()
        {
            return QuestList.Count(quest => quest.QuestStatus == QuestStatusEnum.REWARD_PENDING);
        }

        public QuestVO GetQuest(int questId)
        {
            // Returns null when no quest has the id.
            return QuestList.Find(q => q.Definiton.QuestId == questId);
        }
    }
}
