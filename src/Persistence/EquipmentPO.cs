/*
 * Saved per-item state: id, card level, collected cards, stock.
 */
using System;

namespace Briletec.Persistence
{
    [Serializable]
    public class EquipmentPO
    {
        public int Id;
        public int Lvl;
        public int Cards;
        public int Amount;
    }
}
