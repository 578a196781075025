using UnityEngine;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Base for the red badges. Each subclass sets its notification type in Awake and refreshes
    /// itself when InGameNotificationService reports a change of that type.
    /// </summary>
    public abstract class AbstractNotificationBadgeWidget : MonoBehaviour
    {
        [Inject]
        protected InGameNotificationService inGameNotificationService;

        [Inject]
        private NotificationUpdateSignal notificationUpdateSignal;

        public InGameNotificationType InGameNotificationType { get; set; }

        /// <summary>
        /// Subscribed on injection and not on enable: subclasses switch their own object off in
        /// Awake and must still hear the update that shows them again.
        /// </summary>
        [Inject]
        private void ListenToNotificationUpdates()
        {
            notificationUpdateSignal.Listen(OnNotificationUpdate);
        }

        private void OnDestroy()
        {
            notificationUpdateSignal.Unlisten(OnNotificationUpdate);
        }

        private void OnNotificationUpdate(NotificationUpdateSignal.Parameter parameter)
        {
            if (parameter.InGameNotificationType == InGameNotificationType)
            {
                RefreshBadge();
            }
        }

        protected abstract void RefreshBadge();
    }
}
