/*
 * Owns the market's single active offer: it creates one lazily on first read and replaces it
 * whenever that offer's timer finishes. It saves the model and fires signals whenever the offer,
 * an item in it, or the reward flag changes. Item change events are wired to each offer's listings
 * on every swap and load, so only the current listings trigger saves.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Briletec
{
    public class MarketService : Persistence.PersistentModel<Persistence.MarketServicePO>
    {
        [Inject] private MarketOfferGenerator marketOfferGenerator;

        [Inject] private TimerService timerService;
        [Inject] private TimerFinishedSignal timerFinishedSignal;

        [Inject] private MarketItemUpdatedSignal marketItemUpdatedSignal;
        [Inject] private MarketOffersUpdatedSignal marketOffersUpdatedSignal;

		private MarketOfferVO activeMarketOffer;
		private bool catchOfTheDayRewardCollected;

		/// <summary>
		/// Must be called for offers to rotate; without it, finished timers are ignored.
		/// </summary>
		public void InitDefinitions()
        {
            timerFinishedSignal.Listen(OnTimerFinished);
        }

        private void OnTimerFinished(TimerVO timerVo)
        {
            // Timers may finish before any offer is loaded or created; those are skipped.
            if(activeMarketOffer == null)
                return;
            
            if (timerVo.TimerId == activeMarketOffer.TimerId)
                AddNewOffer(marketOfferGenerator.GenerateOffer());
        }

        public MarketOfferVO ActiveMarketOffer
        {
            get
            {
                // Reading the property is enough to create and start the first offer.
                if(activeMarketOffer == null)
                    AddNewOffer(marketOfferGenerator.GenerateOffer());
                
                return activeMarketOffer;
            }
        }

		public bool CatchOfTheDayRewardCollected
        {
            get { return catchOfTheDayRewardCollected; }
            set
			{
				catchOfTheDayRewardCollected = value;
                MarketOffersUpdated();
			}
        }

		public void AddNewOffer(MarketOfferVO newMarketOfferVO)
		{
			// Set through the field rather than the property, so that the single
			// MarketOffersUpdated call at the end does the saving and signalling.
			catchOfTheDayRewardCollected = false;

			// Unhooking the old listings before the swap keeps them from saving or signalling
			// after they are replaced.
			if (activeMarketOffer != null)
			{
				activeMarketOffer.CatchOftheDayMarketItems.ForEach(m => { m.ValuesUpdated -= OnMarketItemUpdated; });
                activeMarketOffer.SurplusMarketItems.ForEach(m => { m.ValuesUpdated -= OnMarketItemUpdated; });
            }

            activeMarketOffer = newMarketOfferVO;

            activeMarketOffer.CatchOftheDayMarketItems.ForEach(m => { m.ValuesUpdated += OnMarketItemUpdated; });
            activeMarketOffer.SurplusMarketItems.ForEach(m => { m.ValuesUpdated += OnMarketItemUpdated; });

			// Starts the offer's countdown under the offer's timer id; when it finishes,
			// OnTimerFinished triggers the next offer.
			timerService.AddTimer(newMarketOfferVO.TimerId, BalancingValues.MARKET_OFFER_TIME_IN_SECONDS, false);

            MarketOffersUpdated();
        }

        public int CatchOfTheDayRewardBoxId
        {
            get { return BalancingValues.MARKET_GACHA_BOX_REWARD_ID; }
        }

        public int RefreshOffersHcCost
        {
            get { return BalancingValues.MARKET_REFRESH_COST_HC; }
        }

		public ProductPrice GetRefreshOffersPrice()
		{
			ProductPrice productPrice = new ProductPrice()
			{
				Currency = new Dictionary<CurrencyType, int>
				{
					{ CurrencyType.HC, RefreshOffersHcCost }
				}
			};
			return productPrice;
		}

        private void OnMarketItemUpdated(MarketItemVO marketItemVo)
        {
            PersistModel();

            marketItemUpdatedSignal.Fire(marketItemVo);
        }

		private void MarketOffersUpdated()
		{
            PersistModel();

            marketOffersUpdatedSignal.Fire();
		}

		/// <summary>
		/// Rebuilds the offer from saved listings and hooks their change events, but starts no
		/// timer.
		/// </summary>
		public override void FillFromPO(Persistence.MarketServicePO servicePo)
		{
			catchOfTheDayRewardCollected = servicePo.CatchOfTheDayRewardCollected;

			var marketOfferVo = new MarketOfferVO();

			servicePo.CatchOftheDayMarketItems.ForEach(m => { marketOfferVo.CatchOftheDayMarketItems.Add(new MarketItemVO().FillFromPO(m)); });
			servicePo.SurplusMarketItems.ForEach(m => { marketOfferVo.SurplusMarketItems.Add(new MarketItemVO().FillFromPO(m)); });

			activeMarketOffer = marketOfferVo;

			activeMarketOffer.CatchOftheDayMarketItems.ForEach(m => { m.ValuesUpdated += OnMarketItemUpdated; });
			activeMarketOffer.SurplusMarketItems.ForEach(m => { m.ValuesUpdated += OnMarketItemUpdated; });
		}

		/// <summary>
		/// activeMarketOffer must already be set by AddNewOffer, FillFromPO or the
		/// ActiveMarketOffer getter.
		/// </summary>
		public override Persistence.MarketServicePO GetPO()
		{
            var po = new Persistence.MarketServicePO()
			{
				CatchOfTheDayRewardCollected = catchOfTheDayRewardCollected,
			};

            activeMarketOffer.CatchOftheDayMarketItems.ForEach(m => po.CatchOftheDayMarketItems.Add(m.GetPO()));
            activeMarketOffer.SurplusMarketItems.ForEach(m => po.SurplusMarketItems.Add(m.GetPO()));

			return po;
		}
    }
}
