/*
 * Shows the summary panel for one timed quest category: title, refresh countdown, progress bar,
 * claim button for the list reward and a list of quest rows. SetProperties has to run first. It
 * loads the category's list, wires the claim button and list-updated signal, and picks the flavor
 * art and row type. It then draws and starts the once-a-second countdown refresh. Rows listen for
 * their own item updates, while this panel redraws only its summary when its category's list
 * changes. DisableView removes the listeners and stops the ticks.
 */
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Briletec
{
	public class TimedQuestLayerView : UIView
	{
        public TextMeshProUGUI HeaderText;
        public TextMeshProUGUI TimerText;
        public GameObject ListContainer;
        public Image RewardImage;
        public Slider ProgressBar;
        public TextMeshProUGUI ProgressText;
        public Button ClaimButton;
        public TextMeshProUGUI ClaimButtonText;
        public GameObject FlavorLayer;
        public GameObject DailyChallengeFlavor;
        public GameObject DailyQuestsFlavor;
        public GameObject WeeklyQuestsFlavor;

		[Inject] TimedQuestService timedQuestService;
		[Inject] TimedQuestListUpdatedSignal timedQuestListUpdatedSignal;
		[Inject] TimerService timerService;

		TimedQuestListVO timedQuestListVO;
        
		public void SetProperties(TimedQuestCategoryEnum timedQuestCategoryEnum)
		{
			timedQuestListVO = timedQuestService.GetTimedQuestList(timedQuestCategoryEnum);
			ClaimButton.onClick.AddListener(OnClaimButton);
			timedQuestListUpdatedSignal.Listen(OnTimedQuestListUpdated);
            
            HeaderText.text = L10N.GetTextId("TimedQuestCategory_" + timedQuestListVO.TimedQuestCategory);
            
			// All three flavors are switched off before one is switched on, so a reused view does
			// not keep the art of a previous category.
			DailyChallengeFlavor.SetActive(false);
			DailyQuestsFlavor.SetActive(false);
			WeeklyQuestsFlavor.SetActive(false);

			switch (timedQuestListVO.TimedQuestCategory)
			{
				case TimedQuestCategoryEnum.DAILY_CHALLENGE:
					FillChallangeList();
					DailyChallengeFlavor.SetActive(true);
					// The reward icon is scaled by category: 0.8 for daily challenges, 0.9 for
					// daily quests and 1 for weekly quests. RefreshView runs afterwards and
					// overrides this with 0.7 once the list is complete.
					RewardImage.transform.localScale = Vector3.one * 0.8f;
					break;
				case TimedQuestCategoryEnum.DAILY_QUEST:
					FillQuestList();
					DailyQuestsFlavor.SetActive(true);
					RewardImage.transform.localScale = Vector3.one * 0.9f;
					break;
				case TimedQuestCategoryEnum.WEEKLY_QUEST:
					FillQuestList();
					WeeklyQuestsFlavor.SetActive(true);
					RewardImage.transform.localScale = Vector3.one;
					break;
			}

			timedQuestService.DisplayedQuests();
			RefreshView();
            RefeshTimer();
			StartUpdateEverySecond();
		}

		protected override void DisableView()
		{
			ClaimButton.onClick.RemoveListener(OnClaimButton);
			timedQuestListUpdatedSignal.Unlisten(OnTimedQuestListUpdated);
			StopUpdateEverySecond();
		}

		protected override void OnUpdateEverySecond()
        {
            RefeshTimer();
        }

        void RefeshTimer()
        {
			TimerVO timerVO = timerService.GetTimer(timedQuestListVO.TimerId);
			TimerText.text = L10N.GetTextId("TimedQuestScreen_Refresh") + "\n" + timerVO.GetTimeLeftStringFull();
        }
		
		void FillChallangeList()
        {
            // Returns the previous rows to the pool first so a refill does not append to an
            // earlier one.
            objectPool.ReturnAllPooledClildren(ListContainer);
            foreach (TimedQuestItemVO timedQuestItemVO in timedQuestListVO.QuestList)
            {
                GameObject pooledObject = objectPool.GetPooledObject("ui", "DailyChallengeItem");
                pooledObject.transform.SetParent(ListContainer.transform, false);
                DailyChallengeListItemView dailyChallengeListItemView = pooledObject.GetComponent<DailyChallengeListItemView>();
                dailyChallengeListItemView.SetProperties(timedQuestItemVO);
            }
        }

        void FillQuestList()
        {
            objectPool.ReturnAllPooledClildren(ListContainer);

            // Sorting descending on each test puts matching items first: reward-pending, then
            // open, then the rest, each group keeping its list order. For example, COMPLETE, OPEN,
            // REWARD_PENDING, OPEN becomes REWARD_PENDING, OPEN, OPEN, COMPLETE.
            var questItemList = timedQuestListVO.QuestList
                                                .OrderByDescending(q => q.QuestStatus == QuestStatusEnum.REWARD_PENDING)
                                                .ThenByDescending(q => q.QuestStatus == QuestStatusEnum.OPEN)
                                                .ToList();
            foreach (TimedQuestItemVO timedQuestItemVO in questItemList)
            {
                GameObject pooledObject = objectPool.GetPooledObject("ui", "TimedQuestListItem");
                pooledObject.transform.SetParent(ListContainer.transform, false);
                TimedQuestListItemView timedQuestListItemView = pooledObject.GetComponent<TimedQuestListItemView>();
                timedQuestListItemView.SetProperties(timedQuestItemVO);
            }
            // Moves the rebuilt list back to its start; the challenge list fill does not do this.
            ListContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

		void OnTimedQuestListUpdated(TimedQuestListVO timedQuestListVO)
		{
			// Only updates for this panel's category redraw it, and only the summary; the rows are
			// not rebuilt here.
			if (this.timedQuestListVO.TimedQuestCategory == timedQuestListVO.TimedQuestCategory)
			{
				RefreshView();
			}
		}

		public void RefreshView()
		{
			// Daily challenges measure progress as summed counters across their items, while daily
			// and weekly quests count quests. For example, a total of 5 with a complete count of 3
			// shows the bar at 3 of 5.
			switch (timedQuestListVO.TimedQuestCategory)
			{
				case TimedQuestCategoryEnum.DAILY_CHALLENGE:
					ProgressBar.maxValue = timedQuestListVO.GetSumCounterTarget();
					ProgressBar.value = timedQuestListVO.GetSumCounter();
					ProgressText.text = timedQuestListVO.GetSumCounterText();
                    ClaimButtonText.text = L10N.GetTextId("TimedQuestScreen_HeaderOpen_DailyChallange");
					break;
				case TimedQuestCategoryEnum.DAILY_QUEST:
				case TimedQuestCategoryEnum.WEEKLY_QUEST:
					ProgressBar.maxValue = timedQuestListVO.GetTotalQuestCount();
					ProgressBar.value = timedQuestListVO.GetCompleteQuestCount();
					ProgressText.text = timedQuestListVO.GetQuestCountText();
                    ClaimButtonText.text = L10N.GetTextId("TimedQuestScreen_HeaderOpen_TimedQuests");
					break;
			}
			
			// An OPEN list keeps the category's claim text set above, while pending and complete
			// replace it.
			switch (timedQuestListVO.QuestStatus)
			{
				case QuestStatusEnum.OPEN:
					RewardImage.sprite = iconFactory.CreateItemIcon(timedQuestListVO.Reward);
					break;
				case QuestStatusEnum.REWARD_PENDING:
					RewardImage.sprite = iconFactory.CreateItemIcon(timedQuestListVO.Reward);
					ClaimButtonText.text = L10N.GetTextId("Common_Claim");
					break;
				case QuestStatusEnum.COMPLETE:
					RewardImage.sprite = iconFactory.CreateGenericIcon("Icon_Checkmark");
					ClaimButtonText.text = L10N.GetTextId("Common_Complete");
					break;
			}

			// The claim button takes taps only while the reward is pending.
			ClaimButton.interactable = timedQuestListVO.QuestStatus == QuestStatusEnum.REWARD_PENDING;
			FlavorLayer.SetActive(timedQuestListVO.QuestStatus != QuestStatusEnum.COMPLETE);
			if (timedQuestListVO.QuestStatus == QuestStatusEnum.COMPLETE)
            {
                RewardImage.transform.localScale = Vector3.one * 0.7f;
            }
		}
		
		void OnClaimButton()
		{
			timedQuestService.CollectReward(timedQuestListVO);
			// Redraws right away rather than waiting for the list-updated signal.
			RefreshView();
		}
	}
}
