/*
 * Serializable form of ProductItem, with the item type stored as an int.
 */
using System;

namespace Briletec.Persistence
{
    [Serializable]
    public class ProductItemPO
    {
        public int Id;
        public int Type;
        public int Amount;
        public bool Refill;
    }
}
