/*
 * Serializable save data holding only the activity chest counter.
 */
using System;

namespace Briletec.Persistence
{
    [Serializable]
    public class ActivityChestServicePO : PersistentObject
    {
        public int ActivityChestCounter;
    }
}
