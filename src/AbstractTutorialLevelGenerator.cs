/*
 * Builds the reward and fish items that tutorial level generators place. Fish size is random but
 * bounded: the size category chooses an equal slice of the definition's min–max range, a
 * 50/30/15/5 weighted roll chooses one of four sub-slices, and a uniform offset inside that
 * sub-slice is rounded to two decimals.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zenject;

namespace Briletec
{
	public abstract class AbstractTutorialLevelGenerator
	{
		[Inject]
		private FishService fishService;

		protected AbstractTutorialLevelGenerator()
		{
		}

		protected CurrencyItem BuildSoftCurrencyLevelItem(int amount)
		{
			CurrencyItem softCurrencyItem = new CurrencyItem(LevelItemType.Item_SC){Amount = Mathf.FloorToInt(amount)};

			return softCurrencyItem;
		}

		protected CurrencyItem BuildHardCurrencyLevelItem(int amount)
		{
			CurrencyItem hardCurrencyItem = new CurrencyItem(LevelItemType.Item_HC){Amount = Mathf.FloorToInt(amount)};

			return hardCurrencyItem;
		}

		protected FishLevelItem BuildFishLevelItem(int fishId, int spotId, FishSizeCategoryEnum fishSizeCategoryEnum,
		                                           float customFFF = 0.0f, bool isAlwaysWin = false)
		{
			FishVO fish = fishService.GetFish(fishId);

			var rand = new System.Random();

			float size = GetActualFishSize(rand, fish, fishSizeCategoryEnum);

			FishLevelItem levelItem = new FishLevelItem()
			{
			    SpotId = spotId,
				FishVO = fish,
			    FishSizeCategory = fishSizeCategoryEnum, Size = size, CustomFFF = customFFF, IsAlwaysWin = isAlwaysWin
			};

			return levelItem;
		}

		private float GetActualFishSize(System.Random rand, FishVO fishVO, FishSizeCategoryEnum sizeCategory)
		{
			int chanceItemsCount = System.Enum.GetNames(typeof(FishSizeCategoryEnum)).Length;

			float maxMinDif = fishVO.Definition.MaxSize - fishVO.Definition.MinSize;
			float chanceItemSizeRange = maxMinDif / chanceItemsCount;

			// Example: MinSize 10, MaxSize 50 and four category names give slices of 10; category
			// value 1 starts at 20, sub-slices are 2.5 wide, and roll index 2 yields 25 plus up to
			// 2.5.
			float minValue = fishVO.Definition.MinSize + ((int)sizeCategory * chanceItemSizeRange);

			var rarityChanceList = new List<int> {50, 30, 15, 5};
			int chanceRoundItemsCount = rarityChanceList.Count;

			int randomRarityIndex = RandomHelper.WeightedRandom(rand, rarityChanceList);

			float chanceRoundItemSizeRange = chanceItemSizeRange / chanceRoundItemsCount;

			float calculatedvalue =
				minValue + (chanceRoundItemSizeRange * randomRarityIndex) + UnityEngine.Random.Range(0, chanceRoundItemSizeRange);


			// Rounds to hundredths, so 25.8374 becomes 25.84.
			return Mathf.Round(calculatedvalue * 100) / 100;
		}
	}
}
