/*
 * Serializable save data for boosters, with one entry per saved type holding its int type, amount
 * and unlock flag.
 */
using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
    [Serializable]
   public class BoosterServicePO: PersistentObject
    {
        public List<BoosterPO> BoosterList = new List<BoosterPO>(); 
    }

    [Serializable]
    public class BoosterPO
    {
        public int BoosterType;
        public int Amount;
        public bool IsUnocked;
    }
}
