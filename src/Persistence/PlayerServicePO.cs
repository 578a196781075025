/*
 * Serializable save record for PlayerService: its GetPO fills these fields and its FillFromPO
 * reads them back, one per value.
 */
using System;

namespace Briletec.Persistence
{
    [Serializable]
    public class PlayerServicePO : PersistentObject
    {
        public int Xp;
        public long Created;
        public int Sessions;
        public int PlayTime;
        public string Version;
        public int RateCount;
        public bool Rated;
        public int CatchSucces;
        public int CatchFail;
        public int CatchRate;
    }
}
