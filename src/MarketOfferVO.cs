/*
 * Holds a market offer's two item lists and reports a list as finished when no item in it fails
 * IsComplete, so an empty list also counts as finished.
 */
using System.Collections.Generic;
using System.Linq;

namespace Briletec
{
    public class MarketOfferVO
    {
        public readonly string TimerId = "MarketOfferTimer";

        public List<MarketItemVO> CatchOftheDayMarketItems = new List<MarketItemVO>();
        public List<MarketItemVO> SurplusMarketItems = new List<MarketItemVO>();

        public bool CatchOfTheDayComplete()
        {
            return CatchOftheDayMarketItems.Count(m => !m.IsComplete()) == 0;
        }

        public bool SurplusComplete()
        {
            return SurplusMarketItems.Count(m => !m.IsComplete()) == 0;
        }
    }
}
