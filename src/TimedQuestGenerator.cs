/*
 * Builds fresh quest lists for the daily challenge, daily quest and weekly quest categories.
 * GenerateQuest dispatches on the category, and each builder looks up the definition that matches
 * the player's level. It then creates a list whose finish reward is a gacha box from that
 * definition and fills it with items whose targets and rewards come from the definition and
 * TimedQuestBalancingValues. Daily challenge items target specific fish drawn at random from the
 * unlocked spots, daily quest items draw their types from fixed pools, and weekly items use a
 * fixed set of ten types. InitDefinitions must run before any generation, because the three
 * definition lists are only set there.
 */
namespace Briletec
{
	using System.Collections.Generic;
	using Definition;
	using System;
	using Zenject;
	using Random = System.Random;

	public class TimedQuestGenerator
	{
		[Inject]
		private SpotService spotService;
		[Inject]
		private FishService fishService;
		[Inject]
		private PlayerService playerService;
		[Inject]
		private ShipService shipService;

		/// <summary>
		/// Balancing tables indexed by player level. They are set by InitDefinitions and read by
		/// the three level lookups below.
		/// </summary>
		private DailyChallengeDefinitionList dailyChallengeDefinitionList;
		private DailyQuestDefinitionList dailyQuestDefinitionList;
		private WeeklyQuestDefinitionList weeklyQuestDefinitionList;

		public TimedQuestGenerator() {}

		/// <summary>
		/// Stores the balancing tables that every generator path dereferences, so this call has to
		/// come before GenerateQuest. Calling it again replaces the tables for later generations
		/// only; lists already generated keep their values.
		/// </summary>
		public void InitDefinitions(
		    DailyChallengeDefinitionList dailyChallengeDefinitionList,
			DailyQuestDefinitionList dailyQuestDefinitionList,
		    WeeklyQuestDefinitionList weeklyQuestDefinitionList)
		{
			this.dailyChallengeDefinitionList = dailyChallengeDefinitionList;
			this.dailyQuestDefinitionList = dailyQuestDefinitionList;
			this.weeklyQuestDefinitionList = weeklyQuestDefinitionList;
		}

		/// <summary>
		/// Returns a new list that is not yet stored anywhere. MONTHLY_QUEST and any other value
		/// give null, and TimedQuestService only asks for the three categories handled here.
		/// </summary>
		public TimedQuestListVO GenerateQuest(TimedQuestCategoryEnum timedQuestCategoryEnum)
		{
			switch (timedQuestCategoryEnum)
			{
				case TimedQuestCategoryEnum.DAILY_CHALLENGE:
				    return GenerateDailyChallange();

				case TimedQuestCategoryEnum.DAILY_QUEST:
					return GenerateDailyQuest();

				case TimedQuestCategoryEnum.WEEKLY_QUEST:
					return GenerateWeeklyQuest();

				case TimedQuestCategoryEnum.MONTHLY_QUEST:
				default:
					return null;
			}
		}

		/// <summary>
		/// Produces a one-day list of six fish-catch items: three common, two rare and one epic.
		/// Each item gets the count target and currency reward for its rarity from the balancing
		/// values and the level definition. The draws are independent, so the same fish can appear
		/// in more than one item.
		/// </summary>
		private TimedQuestListVO GenerateDailyChallange()
		{
			var definition = GetDailyChallengeDefinition(playerService.PlayerLevel);

			// RunTimeInDays sets the refresh timer in TimedQuestService; with 1, the list lives
			// until the next 03:00 local time.
			var timedQuestListVo = new TimedQuestListVO()
			{
				TimedQuestCategory = TimedQuestCategoryEnum.DAILY_CHALLENGE,
				Reward = new ProductItem(ItemTypeEnum.GACHA_BOX, definition.FINISH_REWARD),
				RunTimeInDays = 1
			};

			// One generator is shared by all six draws, so they advance a single sequence instead
			// of each new Random starting from its own time-based seed.
			Random rand = new Random();

			// The helper returns a fish id; the FishVO is fetched only to read the id back from
			// its definition for the item.
			var fishVo = fishService.GetFish(GetRandomFishFromUnlockedSpot(rand, RarityEnum.COMMON));
			timedQuestListVo.AddTimedQuestItemVO(BuildDailyChallangeQuestItem(fishVo.Definition.Id, TimedQuestBalancingValues.DailyChallangeCountCommon, TimedQuestBalancingValues.DailyChallangeRewardTypeCommon, definition.REWARD_COMMON));
			fishVo = fishService.GetFish(GetRandomFishFromUnlockedSpot(rand, RarityEnum.COMMON));
			timedQuestListVo.AddTimedQuestItemVO(BuildDailyChallangeQuestItem(fishVo.Definition.Id, TimedQuestBalancingValues.DailyChallangeCountCommon, TimedQuestBalancingValues.DailyChallangeRewardTypeCommon, definition.REWARD_COMMON));
			fishVo = fishService.GetFish(GetRandomFishFromUnlockedSpot(rand, RarityEnum.COMMON));
			timedQuestListVo.AddTimedQuestItemVO(BuildDailyChallangeQuestItem(fishVo.Definition.Id, TimedQuestBalancingValues.DailyChallangeCountCommon, TimedQuestBalancingValues.DailyChallangeRewardTypeCommon, definition.REWARD_COMMON));
			fishVo = fishService.GetFish(GetRandomFishFromUnlockedSpot(rand, RarityEnum.RARE));
			timedQuestListVo.AddTimedQuestItemVO(BuildDailyChallangeQuestItem(fishVo.Definition.Id, TimedQuestBalancingValues.DailyChallangeCountRare, TimedQuestBalancingValues.DailyChallangeRewardTypeRare, definition.REWARD_RARE));
			fishVo = fishService.GetFish(GetRandomFishFromUnlockedSpot(rand, RarityEnum.RARE));
			timedQuestListVo.AddTimedQuestItemVO(BuildDailyChallangeQuestItem(fishVo.Definition.Id, TimedQuestBalancingValues.DailyChallangeCountRare, TimedQuestBalancingValues.DailyChallangeRewardTypeRare, definition.REWARD_RARE));
			fishVo = fishService.GetFish(GetRandomFishFromUnlockedSpot(rand, RarityEnum.EPIC));
			timedQuestListVo.AddTimedQuestItemVO(BuildDailyChallangeQuestItem(fishVo.Definition.Id, TimedQuestBalancingValues.DailyChallangeCountEpic, TimedQuestBalancingValues.DailyChallangeRewardTypeEpic, definition.REWARD_EPIC));

			return timedQuestListVo;
		}

		/// <summary>
		/// Returns the entry at index playerLevel, clamped to the last entry for higher levels.
		/// Example: with 5 entries, level 3 uses index 3 and level 9 uses index 4.
		/// </summary>
		private DailyChallengeDefinition GetDailyChallengeDefinition(int playerLevel)
		{
			return playerLevel >= dailyChallengeDefinitionList.DailyChallengeDefinition.Count
				? dailyChallengeDefinitionList.DailyChallengeDefinition[dailyChallengeDefinitionList.DailyChallengeDefinition.Count -1]
				: dailyChallengeDefinitionList.DailyChallengeDefinition[playerLevel];
		}

		/// <summary>
		/// A FISH_COUNT_ID item counts catches of the one fish stored in CounterSpecificId; the
		/// observer compares each caught fish's id against it. The currency enum value is stored as
		/// the reward's item id.
		/// </summary>
		private TimedQuestItemVO BuildDailyChallangeQuestItem(int fishId, int amount, CurrencyType currencyType, int currencyAmount)
		{
			var timedQuestItemVO = new TimedQuestItemVO
			{
				TimedQuestType = TimedQuestTypeEnum.FISH_COUNT_ID,
				CounterTarget = amount,
				CounterSpecificId = fishId,
				Reward = new ProductItem(ItemTypeEnum.CURRENCY, (int)currencyType, currencyAmount, false)
			};
			return timedQuestItemVO;
		}

		private int GetRandomFishFromSpot(Random rand, SpotVO spotVO, RarityEnum rarity)
		{
			var allFishInSpot = fishService.GetFishList(spotVO.Definition.FishInSpot.IdList);
			var fishWithRarity = allFishInSpot.FindAll(i => i.Definition.Rarity == rarity);
			return (fishWithRarity.Count > 0) ? fishWithRarity[rand.Next(0, fishWithRarity.Count)].Definition.Id : 0;
		}

		/// <summary>
		/// Pools the fish of every unlocked spot except spot 100, falling back to spot 101 alone
		/// when that leaves no spots. It then picks uniformly among the pooled fish of the
		/// requested rarity and returns 0 when there are none.
		/// </summary>
		private int GetRandomFishFromUnlockedSpot(Random rand, RarityEnum rarity)
		{
			var allSpots = spotService.GetUnlockedSpots(0);
			allSpots.Remove(spotService.GetSpot(100));
			if (allSpots.Count == 0)
			{
				allSpots.Add(spotService.GetSpot(101));
			}

			// Fish ids from all remaining spots are gathered into one list before the rarity
			// filter, so the pick is made across spots rather than within one spot.
			var allFishIds = new List<int>();
			foreach (var spotVo in allSpots)
			{
				allFishIds.AddRange(spotVo.Definition.FishInSpot.IdList);
			}

			var allFishInSpot = fishService.GetFishList(allFishIds);
			var fishWithRarity = allFishInSpot.FindAll(i => i.Definition.Rarity == rarity);
			// rand.Next(0, n) yields 0 to n-1. Example: with 4 matching fish, each has a
			// one-in-four chance.
			return (fishWithRarity.Count > 0) ? fishWithRarity[rand.Next(0, fishWithRarity.Count)].Definition.Id : 0;
		}

		/// <summary>
		/// Produces a one-day list of four items whose types are drawn at random: one each from the
		/// catch, consume and upgrade pools, plus one ship task.
		/// </summary>
		private TimedQuestListVO GenerateDailyQuest()
		{
			var definition = GetDailyDailyQuestDefinition(playerService.PlayerLevel);

			var timedQuestListVo = new TimedQuestListVO()
			{
				TimedQuestCategory = TimedQuestCategoryEnum.DAILY_QUEST,
				Reward = new ProductItem(ItemTypeEnum.GACHA_BOX, definition.FINISH_REWARD),
				RunTimeInDays = 1
			};

			timedQuestListVo.AddTimedQuestItemVO(BuildDailyQuestItem(RandomHelper.GetRandomListItem(TimedQuestBalancingValues.DailyPoolCatchfish), definition));
			timedQuestListVo.AddTimedQuestItemVO(BuildDailyQuestItem(RandomHelper.GetRandomListItem(TimedQuestBalancingValues.DailyPoolConsume), definition));
			timedQuestListVo.AddTimedQuestItemVO(BuildDailyQuestItem(RandomHelper.GetRandomListItem(TimedQuestBalancingValues.DailyPoolUpgrade), definition));
			// If the ships have caught any equipment in total, the ship task comes from the
			// extended pool; otherwise it comes from the basic ship pool.
			if (shipService.GetTotalEquipmentCatchForAllShip() > 0)
			{
				timedQuestListVo.AddTimedQuestItemVO(BuildDailyQuestItem(RandomHelper.GetRandomListItem(TimedQuestBalancingValues.DailyPoolShipExtended), definition));
			}
			else
			{
				timedQuestListVo.AddTimedQuestItemVO(BuildDailyQuestItem(RandomHelper.GetRandomListItem(TimedQuestBalancingValues.DailyPoolShip), definition));
			}
			return timedQuestListVo;
		}

		/// <summary>
		/// Same clamping rule as the daily challenge lookup, applied to the daily quest table.
		/// </summary>
		private DailyQuestDefinition GetDailyDailyQuestDefinition(int playerLevel)
		{
			return playerLevel >= dailyQuestDefinitionList.DailyQuestDefinition.Count
				? dailyQuestDefinitionList.DailyQuestDefinition[dailyQuestDefinitionList.DailyQuestDefinition.Count -1]
				: dailyQuestDefinitionList.DailyQuestDefinition[playerLevel];
		}

		/// <summary>
		/// The counter target and the reward's item type, id and amount are all looked up in
		/// TimedQuestBalancingValues by level definition and quest type. No CounterSpecificId is
		/// set, so these items count any occurrence of their type.
		/// </summary>
		private TimedQuestItemVO BuildDailyQuestItem(TimedQuestTypeEnum timedQuestTypeEnum, DailyQuestDefinition dailyQuestDefinition)
		{
			var timedQuestItemVO = new TimedQuestItemVO
			{
				TimedQuestType = timedQuestTypeEnum,
				CounterTarget = TimedQuestBalancingValues.GetDailyQuestCounter(dailyQuestDefinition, timedQuestTypeEnum),
				Reward = new ProductItem(TimedQuestBalancingValues.GetDailyQuestRewardItemType(dailyQuestDefinition, timedQuestTypeEnum), TimedQuestBalancingValues.GetDailyQuestRewardItemId(dailyQuestDefinition, timedQuestTypeEnum), TimedQuestBalancingValues.GetDailyQuestRewardAmount(dailyQuestDefinition, timedQuestTypeEnum), false)
			};
			return timedQuestItemVO;
		}

		/// <summary>
		/// Produces a seven-day list with one item for each of the same ten types every week. Only
		/// the targets and rewards vary, through the level definition.
		/// </summary>
		private TimedQuestListVO GenerateWeeklyQuest()
		{
			// The definition is chosen once, from the player's level at generation time, and stays
			// fixed for the whole week.
			var definition = GetWeeklyQuestDefinition(playerService.PlayerLevel);

			var timedQuestListVo = new TimedQuestListVO()
			{
				TimedQuestCategory = TimedQuestCategoryEnum.WEEKLY_QUEST,
				Reward = new ProductItem(ItemTypeEnum.GACHA_BOX, definition.FINISH_REWARD),
				RunTimeInDays = 7
			};
			// TimedQuestService advances these first two items through the observer when a daily
			// challenge list or a daily quest list completes.
			timedQuestListVo.AddTimedQuestItemVO(BuildWeeklyQuestItem(TimedQuestTypeEnum.COMPLETE_DAILY_CHALLENGE, definition));
			timedQuestListVo.AddTimedQuestItemVO(BuildWeeklyQuestItem(TimedQuestTypeEnum.COMPLETE_DAILY_QUEST, definition));
			timedQuestListVo.AddTimedQuestItemVO(BuildWeeklyQuestItem(TimedQuestTypeEnum.FISH_COUNT, definition));
			timedQuestListVo.AddTimedQuestItemVO(BuildWeeklyQuestItem(TimedQuestTypeEnum.RESEARCH_FISH, definition));
			timedQuestListVo.AddTimedQuestItemVO(BuildWeeklyQuestItem(TimedQuestTypeEnum.UPGRADE_EQUIPMENT, definition));
			timedQuestListVo.AddTimedQuestItemVO(BuildWeeklyQuestItem(TimedQuestTypeEnum.SEND_SHIP, definition));
			timedQuestListVo.AddTimedQuestItemVO(BuildWeeklyQuestItem(TimedQuestTypeEnum.CATCH_BOSSFISH, definition));
			timedQuestListVo.AddTimedQuestItemVO(BuildWeeklyQuestItem(TimedQuestTypeEnum.COMPLETE_SPOT_QUEST, definition));
			timedQuestListVo.AddTimedQuestItemVO(BuildWeeklyQuestItem(TimedQuestTypeEnum.CATCH_RECORD, definition));
			timedQuestListVo.AddTimedQuestItemVO(BuildWeeklyQuestItem(TimedQuestTypeEnum.COLLECT_XP, definition));
			return timedQuestListVo;
		}

		/// <summary>
		/// Same clamping rule as the daily challenge lookup, applied to the weekly table.
		/// </summary>
		private WeeklyQuestDefinition GetWeeklyQuestDefinition(int playerLevel)
		{
			return playerLevel >= weeklyQuestDefinitionList.WeeklyQuestDefinition.Count
				? weeklyQuestDefinitionList.WeeklyQuestDefinition[weeklyQuestDefinitionList.WeeklyQuestDefinition.Count -1]
				: weeklyQuestDefinitionList.WeeklyQuestDefinition[playerLevel];
		}

		/// <summary>
		/// Like the daily item builder, but with the weekly balancing lookups; the reward values
		/// are fixed when the list is generated.
		/// </summary>
		private TimedQuestItemVO BuildWeeklyQuestItem(TimedQuestTypeEnum timedQuestTypeEnum, WeeklyQuestDefinition weeklyQuestDefinition)
		{
			var timedQuestItemVO = new TimedQuestItemVO
			{
				TimedQuestType = timedQuestTypeEnum,
				CounterTarget = TimedQuestBalancingValues.GetWeeklyQuestCounter(weeklyQuestDefinition, timedQuestTypeEnum),
				Reward = new ProductItem(TimedQuestBalancingValues.GetWeeklyQuestRewardItemType(weeklyQuestDefinition, timedQuestTypeEnum), TimedQuestBalancingValues.GetWeeklyQuestRewardItemId(weeklyQuestDefinition, timedQuestTypeEnum), TimedQuestBalancingValues.GetWeeklyQuestRewardAmount(weeklyQuestDefinition, timedQuestTypeEnum), false)
			};
			return timedQuestItemVO;
		}
	}
}
