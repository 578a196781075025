/*
 * Draws one row of a timed quest list: icon, description, progress bar, and a reward button whose
 * state follows the quest's status. SetProperties stores the item, draws it and subscribes to item
 * updates; DisableView unsubscribes. Pressing the reward button asks the service to collect. The
 * row changes only when an update for this same item arrives.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
	public class TimedQuestListItemView : UIView
	{
		public Image QuestIcon;
		public Image QuestIconBadge;
		public Slider ProgressBar;
		public TextMeshProUGUI ProgressText;
		public TextMeshProUGUI QuestDescriptionText;
		public RewardButton RewardButton;

		[Inject] TimedQuestItemUpdatedSignal timedQuestItemUpdatedSignal;
        [Inject] TimedQuestService timedQuestService;

        TimedQuestItemVO timedQuestItemVO;

		void Awake()
        {
            RewardButton.onClick.AddListener(OnCollectReward);
        }

		public void SetProperties(TimedQuestItemVO timedQuestItemVO)
		{
			this.timedQuestItemVO = timedQuestItemVO;
			RewardButton.SetReward(timedQuestItemVO.Reward);
            
            iconFactory.SetTimedQuestIcon(timedQuestItemVO, QuestIcon, QuestIconBadge);
            QuestDescriptionText.text = stringFactory.GetTimedQuestDescription(timedQuestItemVO);
            
			RefreshView();
			timedQuestItemUpdatedSignal.Listen(OnTimedQuestItemUpdated);
		}

		protected override void DisableView()
		{
			timedQuestItemUpdatedSignal.Unlisten(OnTimedQuestItemUpdated);
		}
        
		void RefreshView()
		{
			// maxValue is set before value because the slider clamps value to its current range.
			// With a target of 5 and a counter of 2 the bar reads 2 of 5, even if the previous
			// maximum was smaller.
			ProgressBar.maxValue = timedQuestItemVO.CounterTarget;
			ProgressBar.value = timedQuestItemVO.Counter;
			ProgressText.text = timedQuestItemVO.GetCounterTextString();
				
			switch (timedQuestItemVO.QuestStatus)
			{
				case QuestStatusEnum.OPEN:
					RewardButton.SetStatus(RewardButton.Status.Open);
					break;
				case QuestStatusEnum.REWARD_PENDING:
					RewardButton.SetStatus(RewardButton.Status.RewardPending);
					break;
				case QuestStatusEnum.COMPLETE:
					RewardButton.SetStatus(RewardButton.Status.Complete);
					break;
            }
		}

		void OnTimedQuestItemUpdated(TimedQuestItemVO timedQuestItemVO)
		{
			// The signal fires for any item; only an update for this row's item redraws it.
			if (this.timedQuestItemVO == timedQuestItemVO)
			{
				RefreshView();
			}
		}

		void OnCollectReward()
		{
			timedQuestService.CollectReward(timedQuestItemVO);
		}
	}
}
