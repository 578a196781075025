/*
 * Serializable save data for achievements: a list of entries that store id, status and counter as
 * ints, holding only entries with progress.
 */
using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
    [Serializable]
   public class AchievementServicePO: PersistentObject
    {
        public List<AchievementPO> AchievementLists = new List<AchievementPO>(); 
    }

    [Serializable]
    public class AchievementPO
    {
        public int Id;
        public int Status;
        public int Counter;
    }
}
