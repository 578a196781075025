/*
 * Serializable save data for currencies, keyed by the int value of each currency type, each entry
 * holding a balance and two binary timestamps.
 */
using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
    [Serializable]
    public class CurrencyServicePO : PersistentObject
    {
        public Dictionary<int, CurrencyPO> Currency = new Dictionary<int, CurrencyPO>();
    }

    [Serializable]
    public class CurrencyPO
    {
        public int Amount;
        public long TimestampLastRefill;
        public long TimeStampWhenEnergyIsFull;
    }
}
