/*
 * Runtime state of one quest: its definition, spot, status and progress count. Only the quest id
 * and status go through QuestPO; Count is rebuilt from spot data.
 */
using Briletec.Definition;
using Briletec.Persistence;

namespace Briletec
{
    public class QuestVO
    {
        public QuestItem Definiton;
        public int SpotId;
        public QuestStatusEnum QuestStatus;
        public int Count;

        public QuestVO()
        {

        }

        public bool IsQuestOpen()
        {
            return QuestStatus == QuestStatusEnum.OPEN;
        }
        
        public void FillFromPO(QuestPO po)
        {
            // The status is stored as an int, so the enum's numeric values must stay stable for
            // old saves to load.
            QuestStatus = (QuestStatusEnum)po.Status;
        }

        public QuestPO GetPO()
        {
            QuestPO po = 
                new QuestPO
                {
                    Id = Definiton.QuestId,
                    Status = (int)QuestStatus
                };

            return po;
        }
    }
}
