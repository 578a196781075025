using System;

namespace Briletec
{
    /// <summary>
    /// A running countdown of the TimerService. The end time is in UTC, so changes of the device
    /// time zone do not move it.
    /// </summary>
    public class TimerVO
    {
        public readonly string TimerId;
        public readonly DateTime EndTimeUtc;
        /// <summary>
        /// Session timers are left out of the save.
        /// </summary>
        public readonly bool IsSessionTimer;

        public TimerVO(string timerId, DateTime endTimeUtc, bool isSessionTimer)
        {
            TimerId = timerId;
            EndTimeUtc = endTimeUtc;
            IsSessionTimer = isSessionTimer;
        }

        public bool HasEnded()
        {
            return DateTime.UtcNow >= EndTimeUtc;
        }

        /// <summary>
        /// Never negative: an ended timer that the service has not removed yet has zero left.
        /// </summary>
        public TimeSpan GetTimeLeft()
        {
            TimeSpan timeLeft = EndTimeUtc - DateTime.UtcNow;
            return timeLeft > TimeSpan.Zero ? timeLeft : TimeSpan.Zero;
        }

        public string GetTimeLeftStringFull()
        {
            return L10N.GetTimeLeftStringFull(GetTimeLeft());
        }

        public string GetTimeLeftStringCompact()
        {
            return L10N.GetTimeLeftStringCompact(GetTimeLeft());
        }
    }
}
