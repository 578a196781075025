/*
 * Holds one market listing (which item, how many may be sold, price and currency, and how many
 * have sold so far) and converts it to and from its save record. Only changes to the sale counter
 * raise ValuesChanged.
 */
using Briletec.Persistence;

namespace Briletec
{
    public class MarketItemVO : ObservableVO<MarketItemVO>
    {
        public int ItemId;
        public int SellLimit;
        public int SellPrice;
        public CurrencyType SellPriceCurrencyType;

        private int sellCounter;
        public int SellCounter
        {
            get { return sellCounter; }
            set
            {
                sellCounter = value;
                ValuesChanged();
            }
        }

        /// <summary>
        /// Complete once sales reach the limit; a limit of 0 is complete from the start.
        /// </summary>
        public bool IsComplete()
        {
            return SellCounter >= SellLimit;
        }

		public MarketItemVO FillFromPO(Persistence.MarketItemPO po)
		{
            ItemId = po.ItemId;
            SellLimit = po.SellLimit;
            // Writing the field directly keeps loading from raising ValuesChanged.
            sellCounter = po.SellCounter;
            SellPrice = po.SellPrice;
            SellPriceCurrencyType = (CurrencyType)po.SellPriceCurrencyType;
            return this;
        }

		public MarketItemPO GetPO()
		{
            return new MarketItemPO()
			{
                ItemId = ItemId,
                SellLimit = SellLimit,
                SellCounter = sellCounter,
                SellPrice = SellPrice,
                SellPriceCurrencyType = (int)SellPriceCurrencyType
            };
        }
    }
}
