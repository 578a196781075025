/*
 * Sells one unit of a market item unless the item is complete: it removes one fish card, adds the
 * sell price in the item's currency and increments the sell counter.
 */
using Zenject;

namespace Briletec
{
    public class SellMarketItemHandler
    {
        [Inject]
        private CurrencyService currencyService;
        [Inject]
        private FishService fishService;
    
        public void Execute(MarketItemVO marketItemVO)
        {
            if (marketItemVO.IsComplete())
            {
                return;
            }
            // Each call sells exactly one card for the full SellPrice.
            fishService.RemoveCard(marketItemVO.ItemId, 1);
            currencyService.AddCurrency(marketItemVO.SellPriceCurrencyType, marketItemVO.SellPrice);
            marketItemVO.SellCounter++;
        }
    }
}
