/*
 * Serializable market save data: the reward-collected flag and both listing lists, each listing
 * storing its id, sales, limit, price and currency as an int.
 */
using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
	[Serializable()]
	public class MarketServicePO : PersistentObject
	{
		public bool CatchOfTheDayRewardCollected;
		public List<MarketItemPO> CatchOftheDayMarketItems = new List<MarketItemPO>();
		public List<MarketItemPO> SurplusMarketItems = new List<MarketItemPO>();
	}

	[Serializable()]
	public class MarketItemPO
	{
		public int ItemId;
		public int SellCounter;
		public int SellLimit;
		public int SellPrice;
		public int SellPriceCurrencyType;
	}
}
