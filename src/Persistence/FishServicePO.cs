using System;
using System.Collections.Generic;

namespace Briletec.Persistence
{
    [Serializable]
    public class FishServicePO : PersistentObject
    {
        public List<FishPO> FishCollection = new List<FishPO>();

        public FishServicePO()
        {
            // Marks this save data as public.
            IsPublic = true;
        }
    }

    [Serializable]
    public class FishPO
    {
        public int Id;
        /// <summary>
        /// Short field names are the serialized keys, so renaming them breaks existing saves.
        /// </summary>
        public int Lvl; // current level
        public int Cards; // collected Card
        /// <summary>
        /// Stored as the integer value of FishSizeCategoryEnum.
        /// </summary>
        public int Cat; // record fish size category
        public float Size; // record size
        public int Count; // catch counter
    }
}
