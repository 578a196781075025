/*
 * Tracks spot quests: definitions become per-spot quest lists, spot statistics drive their
 * progress, and status changes are persisted. UpdateSpotQuests copies a spot's counters into its
 * open quests, marks any that reach their target as reward-pending and fires the quest signal. The
 * handler for that signal persists the model and, for pending rewards, notifies the timed-quest
 * observer and opens the completion popup. Only non-open quests are written to the save, and
 * loading restores just their statuses.
 */
using System.Collections.Generic;
using System.Linq;
using Briletec.Definition;
using Briletec.Persistence;
using Zenject;

namespace Briletec
{
    public class QuestService : PersistentModel<QuestServicePO>
    {
        [Inject]
        private SpotUpdatedSignal spotUpdatedSignal;

        [Inject]
        private SpotQuestUpdatedSignal spotQuestUpdatedSignal;

        [Inject]
        private OpenPopupSignal openPopupSignal;

        [Inject]
        private TimedQuestObserverService timedQuestObserverService;

        /// <summary>
        /// Keyed by spot id and filled by InitDefinitions; lookups for spots not in it return null.
        /// </summary>
        public readonly Dictionary<int, QuestListVO> SpotQuestMap = new Dictionary<int, QuestListVO>();

        public QuestService()
        {

        }

        public void InitDefinitions(SpotQuestDefinitionList spotQuestDefinitionList)
        {
            foreach (SpotQuestDefinition spotQuestDefinition in spotQuestDefinitionList.SpotQuestDefinition)
            {
                // Each quest starts with the default status and a zero count; FillFromPO later
                // overwrites statuses from the save.
                List<QuestVO> questList = spotQuestDefinition.QuestItem.Select(questItem => new QuestVO
                                          {
                                              Definiton = questItem,
                                              SpotId = spotQuestDefinition.Id
                                          }).ToList();

                QuestListVO questListVO = new QuestListVO(spotQuestDefinition.Id, questList);
                // Indexer assignment means a repeated spot id replaces the earlier list instead of
                // throwing.
                SpotQuestMap[questListVO.SpotId] = questListVO;
            }

            // The subscriptions come after the map is built, because both handlers look spots up
            // in it.
            spotUpdatedSignal.Listen(OnSpotUpdated);
            spotQuestUpdatedSignal.Listen(OnSpotQuestUpdated);
        }

        private void OnSpotQuestUpdated(QuestVO questVO)
        {
            // Persists on every signal. This includes the null one from DebugSaveModel, which
            // stops right after, and the COMPLETE change from CloseQuest, which skips the popup.
            PersistModel();

            if (questVO == null)
                return;
            
            if (questVO.QuestStatus == QuestStatusEnum.REWARD_PENDING)
            {
                timedQuestObserverService.OnCompleteSpotQuest();
                openPopupSignal.Fire(new OpenPopupSignal.Parameter(PopupNameEnum.QuestCompletePopup, new QuestCompletePopupProperties(questVO)));
            }
        }

        private void OnSpotUpdated(SpotVO spotVO)
        {
            UpdateSpotQuests(spotVO);
        }

        public QuestListVO GetQuestListForSpot(int spotId)
        {
            QuestListVO questListVO;
            SpotQuestMap.TryGetValue(spotId, out questListVO);
            return questListVO;
        }

        public QuestListVO GetQuestListForSpot(SpotVO spotVO)
        {
            UpdateSpotQuests(spotVO);
            return GetQuestListForSpot(spotVO.Definition.Id);
        }
        
        public float GetCompleteionRateForSpot(SpotVO spotVO)
        {
            UpdateSpotQuests(spotVO);
            QuestListVO questListVO = GetQuestListForSpot(spotVO.Definition.Id);
            return questListVO.GetCompleteionRate();
        }

        public void UpdateSpotQuests(SpotVO spotVO)
        {
            // The spot id must be in the map; an unknown id gives null, and the loop below would
            // then throw.
            QuestListVO questListVO = GetQuestListForSpot(spotVO.Definition.Id);

            foreach (QuestVO questVO in questListVO.QuestList)
            {
                // Quests past OPEN keep their last count; only open ones are refreshed.
                if (questVO.QuestStatus != QuestStatusEnum.OPEN)
                    continue;

                QuestItem questDefinition = questVO.Definiton;
                
                // Each quest type reads a different spot counter, and a type not listed leaves
                // Count as it was.
                switch (questDefinition.QuestType)
                {
                    case QuestTypeEnum.FISH_COUNT:
                        questVO.Count = spotVO.FishCaughtCount();
                        break;

                    case QuestTypeEnum.FISH_COUNT_ID:
                        questVO.Count = spotVO.FishCaughtCount(questDefinition.ConditionId);
                        break;

                    case QuestTypeEnum.FISH_COUNT_RARITY:
                        questVO.Count = spotVO.FishCaughtCount(questDefinition.ConditionRarity);
                        break;

                    case QuestTypeEnum.FISH_COUNT_SIZE:
                        questVO.Count = spotVO.FishCaughtCount(questDefinition.ConditionSize);
                        break;

                    case QuestTypeEnum.ALL_FISH_IN_SPOT:
                        questVO.Count = spotVO.AllFishInSpotCaught ? 1 : 0;
                        break;

                    case QuestTypeEnum.SC_COUNT:
                        questVO.Count = spotVO.ScCollected;
                        break;

                    case QuestTypeEnum.SHIP_SEND_COUNT:
                        questVO.Count = spotVO.ShipSentCount;
                        break;
                    case QuestTypeEnum.SHIP_CATCH_FISH:
                        questVO.Count = spotVO.ShipFishCount;
                        break;

                }

                // For example, a FISH_COUNT quest with Counter 10 becomes reward-pending once the
                // spot reports 10 or more catches. It fires only once, because later passes skip
                // it as no longer OPEN.
                if (questVO.Count >= questVO.Definiton.Counter)
                {
                    questVO.QuestStatus = QuestStatusEnum.REWARD_PENDING;
                    spotQuestUpdatedSignal.Fire(questVO);
                }
                
            }
        }

        public void CloseQuest(QuestVO questVO)
        {
            // Fires the same signal so that the handler persists the closed status.
            questVO.QuestStatus = QuestStatusEnum.COMPLETE;
            spotQuestUpdatedSignal.Fire(questVO);
        }

        public void DebugSaveModel()
        {
            spotQuestUpdatedSignal.Fire(null);
        }
        
        public override QuestServicePO GetPO()
        {
            QuestServicePO po = new QuestServicePO();
            foreach (KeyValuePair<int,QuestListVO> spotQuestEntry in SpotQuestMap)
            {
                int spotId = spotQuestEntry.Key;
                List<QuestVO> questList = spotQuestEntry.Value.QuestList;
                int count = 0;
                List<QuestPO> questPOList = new List<QuestPO>();

                foreach (QuestVO questVO in questList)
                {
                    // Open quests are left out. A spot with [OPEN, COMPLETE] stores one entry, and
                    // a spot with only open quests is left out of the map entirely.
                    if (questVO.QuestStatus == QuestStatusEnum.OPEN)
                        continue;

                    questPOList.Add(questVO.GetPO());
                    count++;
                }

                if (count > 0)
                    po.SpotQuests.Add(spotId, questPOList);
            }

            return po;
        }

        /// <summary>
        /// Quests absent from the save keep their default OPEN status. Unknown quest ids and
        /// unknown spot ids are skipped.
        /// </summary>
        public override void FillFromPO(QuestServicePO po)
        {
            if (po.SpotQuests == null)
                return;
            
            foreach (KeyValuePair<int, List<QuestPO>> spotQuestEntry in po.SpotQuests)
            {
                int spotId = spotQuestEntry.Key;
                List<QuestPO> questPOList = spotQuestEntry.Value;

                QuestListVO questListVO = GetQuestListForSpot(spotId);
                if (questListVO == null)
                    continue;

                foreach (QuestPO questPO in questPOList)
                {
                    QuestVO questVO = questListVO.GetQuest(questPO.Id);
                    // Only the status is restored; Count stays as it was, and open quests get
                    // theirs back on the next UpdateSpotQuests.
                    questVO?.FillFromPO(questPO);
                }
            }

        }
    }
}
