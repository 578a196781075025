/*
 * Collects a ship's reward: its id, fish and equipment counts, and a count for each item.
 */
using System.Collections.Generic;

namespace Briletec
{
    public class ShipRewardVO
    {
        public int ShipId;
        
        public int FishCount;
        public int EquipmentCount;

        public Dictionary<IItem, int> Items = new Dictionary<IItem, int>();

        public ShipRewardVO()
        {

        }

        public void AddItem(IItem item)
        {
            // Each added item is passed with an amount of 1.
            DictionaryHelper.CountToDictionary(Items, item, 1);
        }

    }
}
