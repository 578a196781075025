/*
 * Serializable quest save state: lists of id and status records, each list stored under an int key
 * in SpotQuests.
 */
using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
    [Serializable]
    public class QuestServicePO : PersistentObject
    {
        public Dictionary<int, List<QuestPO>> SpotQuests = new Dictionary<int, List<QuestPO>>();
    }

    [Serializable]
    public class QuestPO
    {
        public int Id;
        public int Status;
    }
}
