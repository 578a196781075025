/*
 * Holds the shared state of a timed special event that is limited to a range of player levels.
 * Subclass constructors set the type, popups, icon and level range. Callers assign the start and
 * end times, and the running and time-left checks compare them with DateTime.Now.
 */
using System;
using Briletec;

namespace Briletec
{
    public abstract class AbstractSpecialEventVO
    {
        protected AbstractSpecialEventVO()
        {
        }

        public SpecialEventType EventType { get; protected set; }

        public int EventInstance { get; set; }

        public DateTime LocalStartTime { get; set; }

        public DateTime LocalEndTime { get; set; }

        public bool IsRunning()
        {
            DateTime now = DateTime.Now;
            // Both bounds are exclusive, so an event does not count as running at exactly its
            // start or end instant.
            return now > LocalStartTime && now < LocalEndTime;
        }

        public TimeSpan GetTimeLeft()
        {
            TimeSpan timeSpan = LocalEndTime.Subtract(DateTime.Now);
            return timeSpan;
        }

        public PopupNameEnum StartupPopup { get; protected set; }

        public PopupNameEnum PanelPopup { get; protected set; }

        public int StartupPopupInterval { get; protected set; }

        public bool IsInEventList { get; protected set; }

        public string PanelIcon { get; protected set; }

        public int MinLevel { get; protected set; }

        public int MaxLevel { get; protected set; }

        public bool IsForLevel(int playerLevel)
        {
            // The range is inclusive at both ends, e.g. MinLevel 3 admits level 3 but not level 2.
            return playerLevel >= MinLevel && playerLevel <= MaxLevel;
        }

    }
}
