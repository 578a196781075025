/*
 * Turns gameplay events into progress on the active timed quest items. Initialize subscribes four
 * signal handlers, and other code calls the public On methods directly. Each event finds the
 * matching items through TimedQuestService and passes the increment through AddToCounter. No
 * progress is recorded while the player is below level 2, and the service itself only advances
 * items that are still OPEN.
 */
namespace Briletec
{
	using System.Collections.Generic;
	using Definition;
	using Zenject;

	public class TimedQuestObserverService : IInitializable
	{
		[Inject]
		private TimedQuestService timedQuestService;
		[Inject]
		private CatchFishResultSignal catchFishResultSignal;
		[Inject]
		private UseBoosterSignal useBoosterSignal;
		[Inject]
		private UpgradeEquipmentCardResultSignal upgradeEquipmentCardResultSignal;
		[Inject]
		private UpgradeFishCardResultSignal upgradeFishCardResultSignal;
		[Inject]
		private PlayerService playerService;

		public TimedQuestObserverService() {}

		/// <summary>
		/// Zenject calls this once as IInitializable. The catch, booster and upgrade signals reach
		/// quests only through these subscriptions.
		/// </summary>
		public void Initialize()
		{
			catchFishResultSignal.Listen(OnCatchFishResult);
			useBoosterSignal.Listen(OnUseBooster);
			upgradeEquipmentCardResultSignal.Listen(OnUpgradeEquipmentCardResult);
			upgradeFishCardResultSignal.Listen(OnUpgradeFishCardResult);
		}

		/// <summary>
		/// Adds the amount to every item of the type across all categories, so one upgrade advances
		/// both a daily and a weekly UPGRADE_EQUIPMENT item.
		/// </summary>
		private void CountForQuestType(TimedQuestTypeEnum timedQuestTypeEnum, int amount)
		{
			var timedQuestItemVOList = timedQuestService.GetAllTimedQuestItemVO(timedQuestTypeEnum);
			foreach (var timedQuestItemVO in timedQuestItemVOList)
			{
				AddToCounter(timedQuestItemVO, amount);
			}
		}

		/// <summary>
		/// Single gate for all progress from this class: the increment is dropped whenever
		/// playerService.IsBelowLevel2() is true.
		/// </summary>
		public void AddToCounter(TimedQuestItemVO timedQuestItemVO, int value)
		{
			if (playerService.IsBelowLevel2())
			{
				return;
			}
			timedQuestService.AddToCounter(timedQuestItemVO, value);
		}

		/// <summary>
		/// Failed catches count for nothing. Daily and weekly items are matched here by type, and
		/// daily challenge items are handled afterwards by CountDailyChallange.
		/// </summary>
		private void OnCatchFishResult(CatchFishResultSignal.CatchFishResultVO catchFishResultVO)
		{
			if (!catchFishResultVO.Success)
			{
				return;
			}

			var fishSizeVO = catchFishResultVO.FishLevelItem;
			var fishVO = fishSizeVO.FishVO;

			var timedQuestItemVOList = new List<TimedQuestItemVO>();
			timedQuestItemVOList.AddRange(timedQuestService.GetTimedQuestList(TimedQuestCategoryEnum.DAILY_QUEST).QuestList);
			timedQuestItemVOList.AddRange(timedQuestService.GetTimedQuestList(TimedQuestCategoryEnum.WEEKLY_QUEST).QuestList);

			foreach (var timedQuestItemVO in timedQuestItemVOList)
			{
				switch (timedQuestItemVO.TimedQuestType)
				{
					case TimedQuestTypeEnum.FISH_COUNT:
						AddToCounter(timedQuestItemVO, 1);
						break;
					// CounterSpecificId holds a RarityEnum value. Any fish at that rarity or above
					// counts, which relies on the enum's declared order.
					case TimedQuestTypeEnum.FISH_COUNT_RARITY:
						if (fishVO.Rarity >= (RarityEnum)timedQuestItemVO.CounterSpecificId)
						{
							AddToCounter(timedQuestItemVO, 1);
						}
						break;
					case TimedQuestTypeEnum.FISH_COUNT_SIZE:
						// As with rarity, FishSizeCategoryEnum order matters; any size at or above the
						// stored one counts.
						if (fishSizeVO.FishSizeCategory >= (FishSizeCategoryEnum)timedQuestItemVO.CounterSpecificId)
						{
							AddToCounter(timedQuestItemVO, 1);
						}
						break;
					case TimedQuestTypeEnum.CATCH_BOSSFISH:
						if (fishVO.Rarity == RarityEnum.SUPREME)
						{
							AddToCounter(timedQuestItemVO, 1);
						}
						break;
					// A record counts only when the fish's CatchCounter is above 1, so a catch
					// with CatchCounter 1 never advances this item.
					case TimedQuestTypeEnum.CATCH_RECORD:
						if (fishVO.CatchCounter > 1 && fishSizeVO.IsRecord)
						{
							AddToCounter(timedQuestItemVO, 1);
						}
						break;
					case TimedQuestTypeEnum.FISH_COUNT_ID:
						if (fishVO.ItemId == timedQuestItemVO.CounterSpecificId)
						{
							AddToCounter(timedQuestItemVO, 1);
						}
						break;
					// Spot quest progress comes from OnCompleteSpotQuest, not from catches.
					case TimedQuestTypeEnum.COMPLETE_SPOT_QUEST:
					default:
						break;
				}
			}
			CountDailyChallange(fishVO);
		}

		/// <summary>
		/// Advances at most one item: the first OPEN FISH_COUNT_ID item for this fish. If two
		/// challenge items target the same fish, catches fill them one after the other.
		/// </summary>
		private void CountDailyChallange(FishVO fishVO)
		{
			var dailyChallangeList = timedQuestService.GetTimedQuestList(TimedQuestCategoryEnum.DAILY_CHALLENGE);
			foreach (var timedQuestItemVO in dailyChallangeList.QuestList)
			{
				if (timedQuestItemVO.TimedQuestType == TimedQuestTypeEnum.FISH_COUNT_ID && timedQuestItemVO.QuestStatus == QuestStatusEnum.OPEN && fishVO.ItemId == timedQuestItemVO.CounterSpecificId)
				{
					AddToCounter(timedQuestItemVO, 1);
					return;
				}
			}
		}

		private void OnUseBooster(UseBoosterSignal.Parameter parameter)
		{
			CountForQuestType(TimedQuestTypeEnum.USE_BOOSTER, 1);
		}

		private void OnUpgradeEquipmentCardResult(UpgradeEquipmentCardResultSignal.Parameter parameter)
		{
			if (parameter.Success)
			{
				CountForQuestType(TimedQuestTypeEnum.UPGRADE_EQUIPMENT, 1);
			}
		}

		private void OnUpgradeFishCardResult(UpgradeFishCardResultSignal.Parameter parameter)
		{
			if (parameter.Success)
			{
				CountForQuestType(TimedQuestTypeEnum.RESEARCH_FISH, 1);
			}
		}

		public void OnCollectSc(int amount)
		{
			CountForQuestType(TimedQuestTypeEnum.SC_COUNT, amount);
		}

		public void OnPerfectCast()
		{
			CountForQuestType(TimedQuestTypeEnum.PERFECT_CAST, 1);
		}

		public void OnPerfectRun()
		{
			CountForQuestType(TimedQuestTypeEnum.PERFECT_RUN, 1);
		}

		public void OnShipSend()
		{
			CountForQuestType(TimedQuestTypeEnum.SEND_SHIP, 1);
		}
		
		/// <summary>
		/// Adds the collected ship reward's equipment count and fish count to the matching items in
		/// every category, possibly by more than one per call.
		/// </summary>
		public void OnShipCollect(ShipRewardVO shipRewardVO)
		{
			var timedQuestItemList = timedQuestService.GetAllTimedQuestItemVO();

			foreach (var timedQuestItemVO in timedQuestItemList)
			{
				switch (timedQuestItemVO.TimedQuestType)
				{
					case TimedQuestTypeEnum.SHIP_CATCH_EQUIPMENT:
						AddToCounter(timedQuestItemVO, shipRewardVO.EquipmentCount);
						break;
					case TimedQuestTypeEnum.SHIP_CATCH_FISH:
						AddToCounter(timedQuestItemVO, shipRewardVO.FishCount);
						break;
				}
			}
		}
		
		public void OnUseBait()
		{
			CountForQuestType(TimedQuestTypeEnum.USE_BAIT, 1);
		}

		public void OnCollectXP(int amount)
		{
			CountForQuestType(TimedQuestTypeEnum.COLLECT_XP, amount);
		}

		public void OnCompleteSpotQuest()
		{
			CountForQuestType(TimedQuestTypeEnum.COMPLETE_SPOT_QUEST, 1);
		}

		/// <summary>
		/// TimedQuestService calls this when a daily challenge list completes. It advances the
		/// COMPLETE_DAILY_CHALLENGE items, which the generator only places in weekly lists.
		/// </summary>
		public void OnCompleteDailyChallange()
		{
			CountForQuestType(TimedQuestTypeEnum.COMPLETE_DAILY_CHALLENGE, 1);
		}

		public void OnCompleteDailyQuest()
		{
			CountForQuestType(TimedQuestTypeEnum.COMPLETE_DAILY_QUEST, 1);
		}
	}
}
