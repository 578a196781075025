/*
 * Generates a fresh market offer of surplus sell listings in two passes. First, fish with more
 * collected cards than a threshold are listed, most cards first and in random order among ties, up
 * to a priority cap. Then the remaining slots up to the overall cap are filled from the unlocked
 * spots' fish, unlocked cards first. A shared used list keeps any fish from appearing twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class MarketOfferGenerator
    { 
        [Inject] private SpotService spotService;
        [Inject] private FishService fishService;

        public MarketOfferVO GenerateOffer()
        {
            var rand = new System.Random();

            var usedFishVos = new List<FishVO>();

			var marketOfferVo = new MarketOfferVO();

			FishVO fishVo = null;

			marketOfferVo.SurplusMarketItems = new List<MarketItemVO>();

            var highAmountFishCollection = fishService.FishCollection.Values.Select(v => v)
                .Where(v => v.CollectionCard.CollectedCards > BalancingValues.MARKET_SURPLUS_MIN_CARD_COUNT_FOR_PRIO)
                .ToList();

            highAmountFishCollection = highAmountFishCollection.Except(usedFishVos).ToList();

            int offerAmount = Mathf.Min(highAmountFishCollection.Count, BalancingValues.MARKET_SURPLUS_MAX_PRIO_OFFERS);

            highAmountFishCollection.Shuffle(rand);

            // OrderByDescending is a stable sort, so the earlier shuffle only decides the order
            // among fish with equal card counts.
            highAmountFishCollection =
                highAmountFishCollection.OrderByDescending(o => o.CollectionCard.CollectedCards).ToList();

            // build high surplus offers
            for (int i = 0; i < offerAmount; i++)
            {
                fishVo = highAmountFishCollection[i];
                marketOfferVo.SurplusMarketItems.Add(BuildMarketItem(rand,fishVo));
                usedFishVos.Add(fishVo);
            }

            var fishVoList = fishService.GetFishList(spotService.GetAllUnlockedFishIds());

            fishVoList = fishVoList.Except(usedFishVos).ToList();

            fishVoList.Shuffle(rand);

            //sort by unlocked first
            fishVoList = fishVoList.OrderByDescending(o => o.CollectionCard.IsUnlocked).ToList();

            // Example: an overall cap of 6 with 2 priority offers leaves 4 slots, or fewer if not
            // enough unused fish remain.
            int surplusOfferAmount = BalancingValues.MARKET_SURPLUS_MAX_OFFERS - offerAmount;

            surplusOfferAmount = Mathf.Min(fishVoList.Count, surplusOfferAmount);

            for (int i = 0; i < surplusOfferAmount; i++)
            {
                fishVo = fishVoList[i];
                marketOfferVo.SurplusMarketItems.Add(BuildMarketItem(rand, fishVo));
                usedFishVos.Add(fishVo);
            }

            return marketOfferVo;
        }

		private MarketItemVO BuildMarketItem(System.Random rand, FishVO fishVO)
		{
			// For owned cards the limit scales with the card count but never drops below the
			// minimum limit; for example, 7 cards × factor 0.4 = 2.8, which rounds to 3.
			// rand.Next's upper bound is exclusive, hence the + 1 so that the maximum limit can be
			// drawn.
			int limitToSell, sellPrice;
			CurrencyType sellCurrency;

			// Legendary and mythical fish sell at fixed prices.
			if (fishVO.Definition.Rarity >= RarityEnum.LEGENDARY)
			{
				limitToSell = 1;
				sellPrice = BalancingValues.MARKET_SELL_PRICE_HC;

				sellCurrency = CurrencyType.HC;
			}
			else
			{
				// Custom limit if we don't have the card yet.
				if (fishVO.CollectionCard.CollectedCards == 0)
					limitToSell = rand.Next(BalancingValues.MARKET_SURPLUS_MIN_LIMIT, BalancingValues.MARKET_SURPLUS_MAX_LIMIT + 1);
				else
					limitToSell = Mathf.Max(BalancingValues.MARKET_SURPLUS_MIN_LIMIT, Mathf.RoundToInt(fishVO.CollectionCard.CollectedCards * BalancingValues.MARKET_SURPLUS_PRIO_LIMIT_FACTOR));

				// Price is the fish's average soft-currency value at the card's current level,
				// rounded to the nearest integer.
				sellPrice = Mathf.RoundToInt(fishVO.GetAvarageScValue(fishVO.CollectionCard.Level.CurrentLevel));
				sellCurrency = CurrencyType.SC;
			}

			MarketItemVO marketItemVo = new MarketItemVO()
            {
                ItemId = fishVO.Definition.Id,
                SellLimit = limitToSell,
                SellPrice = sellPrice,
                SellPriceCurrencyType = sellCurrency
			};

            return marketItemVo;
        }
    }
}
