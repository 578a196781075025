/*
 * Serializable per-spot progress, keyed by an int spot id. Each entry holds catch tallies by fish
 * id, rarity and size, unlock flags, several counters and a list of fishground records.
 */
using System;
using System.Collections.Generic;
using Briletec;

namespace Briletec.Persistence
{
    [Serializable]
    public class SpotServicePO : PersistentObject
    {
        public Dictionary<int, SpotPO> Spots = new Dictionary<int, SpotPO>();
    }

    [Serializable]
    public class SpotPO
    {
        /// <summary>
        /// The three tally dictionaries have no initializer, so they stay null unless something
        /// assigns them.
        /// </summary>
        public Dictionary<int, int> CaughtFish;
        public Dictionary<RarityEnum, int> CaughtFishRarity;
        public Dictionary<FishSizeCategoryEnum, int> CaughtFishSize;
        public bool UnlockBoxCollected;
        public bool IsUnlocked;
        public int TriesLeftBeforeBossFishSpawn;
        public int ScCollected;
        public int ShipSentCount;
        public int ShipCollectCount;
        public int ShipFishCount;
        public int ShipEquipmentCount;
        public int PlayCounter;
        public int XpCounter;
        /// <summary>
        /// Unlike the dictionaries, this list starts empty rather than null.
        /// </summary>
        public List<FishgroundPO> Fishgrounds = new List<FishgroundPO>();
    }

    [Serializable]
    public class FishgroundPO
    {
        public int FishgroundState;
        public int ShipId;
        public int CollectTimeInSeconds;
    }
}
