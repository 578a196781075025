// Stand-in for the Unity engine's analytics (UnityEngine.Analytics): Analytics.CustomEvent, SetUserId; written for this project's callers.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0
    }

    /// <summary>Nothing is sent from this device: events are kept in memory, oldest first.</summary>
    public static class Analytics
    {
        /// <summary>Stub-only: the custom events recorded (name, data).</summary>
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        /// <summary>Stub-only: the last user id set.</summary>
        public static string UserId { get; private set; }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Dictionary<string, object> copy = eventData == null ? null : new Dictionary<string, object>(eventData);
            Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, copy));
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserId(string userId)
        {
            UserId = userId;
            return AnalyticsResult.Ok;
        }

        internal static void Clear()
        {
            Events.Clear();
            UserId = null;
        }
    }
}
