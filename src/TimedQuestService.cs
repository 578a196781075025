/*
 * Owns the current quest list for each category, saves the lists through the persistence base and
 * drives their lifecycle. CheckTimedQuests generates and stores a list for any category that has
 * none or whose timer is gone, and starts a timer that runs to a 03:00 local refresh. Each counter
 * change fires an item signal that this service also listens to; the handler checks whether the
 * whole list is complete and, for the daily categories, feeds the weekly counters through the
 * observer. Collecting a reward moves an item or a list from REWARD_PENDING to COMPLETE, and a
 * separate timestamp records how long the quests count as displayed.
 */
namespace Briletec
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Persistence;
	using UnityEngine;
	using Zenject;

	public class TimedQuestService : PersistentModel<TimedQuestServicePO>
	{
		[Inject]
		private TimedQuestServiceUpdatedSignal timedQuestServiceUpdatedSignal;
		[Inject]
		private TimedQuestItemUpdatedSignal timedQuestItemUpdatedSignal;
		[Inject]
		private TimedQuestListUpdatedSignal timedQuestListUpdatedSignal;
		[Inject]
		private TimerService timerService;
		[Inject]
		private TimerFinishedSignal timerFinishedSignal;
		[Inject]
		private ProductService productService;
		[Inject]
		private TrackingService trackingService;
		[Inject]
		private TimedQuestGenerator timedQuestGenerator;
		[Inject]
		private TimedQuestObserverService timedQuestObserverService;

		/// <summary>
		/// Holds at most one list per category; StartTimedQuestList and FillFromPO overwrite the
		/// entry by category.
		/// </summary>
		public readonly Dictionary<TimedQuestCategoryEnum, TimedQuestListVO> TimedQuests = new Dictionary<TimedQuestCategoryEnum, TimedQuestListVO>();
		/// <summary>
		/// A DateTime.ToBinary value for the refresh that follows the last display. A value of 0
		/// decodes to DateTime.MinValue, which counts as not displayed.
		/// </summary>
		private long watchedUntilTimestamp;

		public TimedQuestService() {}

		/// <summary>
		/// Without these subscriptions, lists are not rechecked when a timer finishes and list
		/// completion is never detected.
		/// </summary>
		public void InitDefinitions()
		{
			timerFinishedSignal.Listen(OnTimerFinished);
			timedQuestItemUpdatedSignal.Listen(OnTimedQuestItemUpdated);
		}

		public List<TimedQuestItemVO> GetAllTimedQuestItemVO()
		{
			var allTimedQuestItemList = new List<TimedQuestItemVO>();
			foreach (var timedQuestListVO in TimedQuests.Values)
			{
				allTimedQuestItemList.AddRange(timedQuestListVO.QuestList);
			}
			return allTimedQuestItemList;
		}

		public List<TimedQuestItemVO> GetAllTimedQuestItemVO(TimedQuestTypeEnum timedQuestTypeEnum)
		{
			var allTimedQuestItem = GetAllTimedQuestItemVO();
			return allTimedQuestItem.FindAll(q => q.TimedQuestType == timedQuestTypeEnum).ToList();
		}

		/// <summary>
		/// False when the category has no list yet.
		/// </summary>
		public bool IsTimedQuestComplete(TimedQuestCategoryEnum timedQuestCategoryEnum)
		{
			var timedQuestListVo = GetTimedQuestList(timedQuestCategoryEnum);
			return timedQuestListVo != null && timedQuestListVo.IsComplete();
		}

		/// <summary>
		/// True only when the list's own reward has been collected and every item's reward has been
		/// collected as well.
		/// </summary>
		public bool IsTimedQuestCompleteAndRewardsCollected(TimedQuestCategoryEnum timedQuestCategoryEnum)
		{
			var timedQuestListVo = GetTimedQuestList(timedQuestCategoryEnum);
			if (timedQuestListVo != null && timedQuestListVo.QuestStatus == QuestStatusEnum.COMPLETE)
			{
				foreach (var timedQuestItemVO in timedQuestListVo.QuestList)
				{
					if (timedQuestItemVO.QuestStatus != QuestStatusEnum.COMPLETE)
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs after every item update, including counter changes and reward collection, and
		/// re-checks the item's whole list. Daily challenge and daily quest completions then
		/// advance the weekly counters; weekly completions advance nothing else.
		/// </summary>
		private void OnTimedQuestItemUpdated(TimedQuestItemVO timedQuestItemVO)
		{
			var timedQuestListVo = GetTimedQuestList(timedQuestItemVO.TimedQuestCategory);
			if (timedQuestListVo != null)
			{
				var complete = timedQuestListVo.CheckCompletion();
				if (complete)
				{
					switch (timedQuestListVo.TimedQuestCategory)
					{
						case TimedQuestCategoryEnum.DAILY_CHALLENGE:
							timedQuestObserverService.OnCompleteDailyChallange();
							break;
						case TimedQuestCategoryEnum.DAILY_QUEST:
							timedQuestObserverService.OnCompleteDailyQuest();
							break;
						case TimedQuestCategoryEnum.WEEKLY_QUEST:
						default:
							break;
					}

					timedQuestListUpdatedSignal.Fire(timedQuestListVo);
					trackingService.TrackTimedQuestComplete(timedQuestListVo.TimedQuestCategory);
				}
			}
		}

		private void OnTimerFinished(TimerVO timerVO)
		{
			CheckTimedQuests();
		}

		public TimedQuestListVO GetTimedQuestList(TimedQuestCategoryEnum timedQuestCategoryEnum)
		{
			TimedQuestListVO timedQuestListVO;
			TimedQuests.TryGetValue(timedQuestCategoryEnum, out timedQuestListVO);
			return timedQuestListVO;
		}

		/// <summary>
		/// Also runs whenever any timer finishes, not only quest timers. Lists that still have a
		/// live timer are left as they are.
		/// </summary>
		public void CheckTimedQuests()
		{
			CheckTimedQuestList(TimedQuestCategoryEnum.DAILY_CHALLENGE);
			CheckTimedQuestList(TimedQuestCategoryEnum.DAILY_QUEST);
			CheckTimedQuestList(TimedQuestCategoryEnum.WEEKLY_QUEST);
		}

		public void CheckTimedQuestList(TimedQuestCategoryEnum timedQuestCategoryEnum)
		{
			var timedQuestListVO = GetTimedQuestList(timedQuestCategoryEnum);
			if (timedQuestListVO == null)
			{
				StartTimedQuestList(timedQuestGenerator.GenerateQuest(timedQuestCategoryEnum));
			}
			else
			{
				// When the timer service holds no timer under the list's TimerId, a newly
				// generated list replaces the old one, including any rewards not yet collected.
				var timerVO = timerService.GetTimer(timedQuestListVO.TimerId);
				if (timerVO == null)
				{
					StartTimedQuestList(timedQuestGenerator.GenerateQuest(timedQuestCategoryEnum));
				}
			}
		}

		private void StartTimedQuestList(TimedQuestListVO timedQuestListVO)
		{
			// Stores the list before starting its timer and before saving, so the timer, the
			// signal and the saved data all refer to the same list.
			TimedQuests[timedQuestListVO.TimedQuestCategory] = timedQuestListVO;

			var secondsUntilRefresh = GetSecondsUntilRefresh(timedQuestListVO.RunTimeInDays);
			timerService.AddTimer(timedQuestListVO.TimerId, secondsUntilRefresh, false);

			timedQuestListUpdatedSignal.Fire(timedQuestListVO);
			PersistModel();
		}

		/// <summary>
		/// Returns the seconds from now until 03:00 local time on the day reached by adding the run
		/// time and subtracting about three hours. Example: at 10:00 with 1 day, the target is
		/// 03:00 tomorrow, 61200 seconds away; at 02:00 it is 03:00 today, 3600 seconds away.
		/// </summary>
		private int GetSecondsUntilRefresh(int runTimeInDays)
		{
			var futureTime = DateTime.Now.AddDays(runTimeInDays).AddHours(-3).AddSeconds(1);
			return (int)(new DateTime(futureTime.Year, futureTime.Month, futureTime.Day, 3, 0, 0) - DateTime.Now).TotalSeconds;
		}

		/// <summary>
		/// Marks the quests as seen until the next 03:00 refresh; further calls within the same
		/// period do nothing.
		/// </summary>
		public void DisplayedQuests()
		{
			if (!HasDisplayedQuestsToday())
			{
				var secondsUntilRefresh = GetSecondsUntilRefresh(1);
				watchedUntilTimestamp = DateTime.Now.AddSeconds(secondsUntilRefresh).ToBinary();
				timedQuestServiceUpdatedSignal.Fire();
				PersistModel();
			}
		}

		public bool HasDisplayedQuestsToday()
		{
			return DateTime.FromBinary(watchedUntilTimestamp) > DateTime.Now;
		}

		/// <summary>
		/// Only REWARD_PENDING items pay out, so a repeated call grants nothing. The item signal
		/// then re-runs the list completion check.
		/// </summary>
		public void CollectReward(TimedQuestItemVO timedQuestItemVO)
		{
			if (timedQuestItemVO.QuestStatus == QuestStatusEnum.REWARD_PENDING)
			{
				timedQuestItemVO.QuestStatus = QuestStatusEnum.COMPLETE;
				productService.GrantProductItem(timedQuestItemVO.Reward, true);
				timedQuestItemUpdatedSignal.Fire(timedQuestItemVO);
				PersistModel();
			}
		}
		
		/// <summary>
		/// Same guard as for items, so the list's finish reward is granted at most once.
		/// </summary>
		public void CollectReward(TimedQuestListVO timedQuestListVO)
		{
			if (timedQuestListVO.QuestStatus == QuestStatusEnum.REWARD_PENDING)
			{
				timedQuestListVO.QuestStatus = QuestStatusEnum.COMPLETE;
				productService.GrantProductItem(timedQuestListVO.Reward, true);
				timedQuestListUpdatedSignal.Fire(timedQuestListVO);
				PersistModel();
			}
		}

		public void AddToCounter(TimedQuestItemVO timedQuestItemVO, int value)
		{
			// Only OPEN items change. Once the target is reached, the counter is capped at the
			// target and the item waits to be claimed. Example: 8 of 10 plus 5 gives 10,
			// REWARD_PENDING.
			if (timedQuestItemVO.QuestStatus == QuestStatusEnum.OPEN)
			{
				timedQuestItemVO.Counter += value;
				if (timedQuestItemVO.Counter >= timedQuestItemVO.CounterTarget)
				{
					timedQuestItemVO.QuestStatus = QuestStatusEnum.REWARD_PENDING;
					timedQuestItemVO.Counter = timedQuestItemVO.CounterTarget;
				}
				// This signal reaches OnTimedQuestItemUpdated, which may complete the list and,
				// through the observer, advance weekly items.
				timedQuestItemUpdatedSignal.Fire(timedQuestItemVO);
				PersistModel();
			}
		}

		/// <summary>
		/// Returns the target fish id of each daily challenge item, in list order; a daily
		/// challenge list must already exist.
		/// </summary>
		public List<int> GetDailyChallangeFishIds()
		{
			var dailyChallangeFishIds = new List<int>();
			var dailyChallangeList = GetTimedQuestList(TimedQuestCategoryEnum.DAILY_CHALLENGE);
			foreach (var dailyChallangeTimedQuestItemVO in dailyChallangeList.QuestList)
			{
				dailyChallangeFishIds.Add(dailyChallangeTimedQuestItemVO.CounterSpecificId);
			}
			return dailyChallangeFishIds;
		}

		public override TimedQuestServicePO GetPO()
		{
			var timedQuestServicePO = new TimedQuestServicePO
			{
				WatchedUntilTimestamp = watchedUntilTimestamp
			};
			foreach (var timedQuestListVO in TimedQuests.Values)
			{
				timedQuestServicePO.TimedQuestLists.Add(timedQuestListVO.GetPO());
			}
			return timedQuestServicePO;
		}

		/// <summary>
		/// Adds or replaces lists by category; categories missing from the PO keep whatever the
		/// dictionary already holds. No timers are started here, so CheckTimedQuests decides later
		/// whether the restored lists are still live.
		/// </summary>
		public override void FillFromPO(TimedQuestServicePO po)
		{
			watchedUntilTimestamp = po.WatchedUntilTimestamp;
			foreach (var timedQuestListPO in po.TimedQuestLists)
			{
				var timedQuestListVO = new TimedQuestListVO();
				timedQuestListVO.FillFromPO(timedQuestListPO);
				TimedQuests[timedQuestListVO.TimedQuestCategory] = timedQuestListVO;
			}
		}
	}
}
