/*
 * Serializable containers for special-event state: a list of running-event records, each holding
 * only an int id.
 */
using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
    [Serializable]
    public class SpecialEventsServicePO : PersistentObject
    {
        public List<SpecialEventPO> RunningEvents = new List<SpecialEventPO>();
    }

    [Serializable]
    public class SpecialEventPO : PersistentObject
    {
        public int Id;
    }
}
