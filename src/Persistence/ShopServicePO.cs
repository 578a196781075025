/*
 * Serializable snapshot of the shop: the pay-user flag, running offer ids stored as ints, and
 * purchase counts stored as id/count pairs.
 */
using System;
using System.Collections.Generic;
using Briletec;

namespace Briletec.Persistence
{
    [Serializable]
    public class ShopServicePO : PersistentObject
    {
        public bool IsPayUser;
        public List<int> RunningOffers = new List<int>();
        public List<SkuPO> Products = new List<SkuPO>();
    }

    [Serializable]
    public class SkuPO
    {
        public string Id;
        /// <summary>
        /// C is the count passed to the constructor.
        /// </summary>
        public int C;

        public SkuPO(string id, int count)
        {
            Id = id;
            C = count;
        }
    }
}
