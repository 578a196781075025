/*
 * Holds current and maximum level; NextLevel never exceeds MaxLevel, so at the top it returns
 * MaxLevel itself.
 */
using UnityEngine;

namespace Briletec
{
    public class LevelVO
    {
        public int CurrentLevel;
        public int MaxLevel;

        public LevelVO()
        {

        }

        public bool IsMaxLevel
        {
            get { return CurrentLevel == MaxLevel; }
        }

        public int NextLevel
        {
            get { return Mathf.Min(CurrentLevel + 1, MaxLevel); }
        }
    }
}
