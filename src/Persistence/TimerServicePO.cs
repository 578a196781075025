using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
    [Serializable]
    public class TimerServicePO : PersistentObject
    {
        public List<TimerPO> Timers = new List<TimerPO>();
    }

    [Serializable]
    public class TimerPO
    {
        public string Id;
        /// <summary>
        /// UTC end time stored with ToBinary.
        /// </summary>
        public long EndTime;
    }
}
