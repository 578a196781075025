/*
 * Root save record holding unlocked items' states, plus each set's state keyed by category
 * integer.
 */
using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
    [Serializable]
    public class EquipmentServicePO : PersistentObject
    {
        public List<EquipmentPO> EquipmentCollection = new List<EquipmentPO>();
        public Dictionary<int, EquipmentSetPO> EquipmentSets = new Dictionary<int, EquipmentSetPO>();
    }
}
