/*
 * Android implementation of the local notification service, run by Zenject through IInitializable.
 * Initialize loads the saved setting, asks AndroidNotificationManager for the id of the
 * notification that launched the app, and hides shown notifications. It then listens for pause
 * changes, so notifications are hidden again on each resume. Scheduling builds a silent
 * notification that is not shown while the app is in the foreground, and it is skipped while
 * notifications are disabled.
 */
using UnityEngine;
using Zenject;

namespace Briletec
{

    public class AndroidLocalNotificationService : AbstractLocalNotificationService, ILocalNotificationService, IInitializable
    {
        [Inject] private TrackingService trackingService;

        public void Initialize()
        {
            this.LoadSettings();

            this.CheckAppWasStartedByNotification();
            this.ClearAllLocalnotifications();

            // listen for app pause event
            this.applicationPauseStatusChangedSignal.Listen(this.OnApplicationPaused);
        }

        public void RegisterForNotifications()
        {
        }

        protected override void CheckAppWasStartedByNotification()
        {
            AndroidNotificationManager.Instance.OnNotificationIdLoaded += this.OnNotificationIdLoaded;
            // The handler is subscribed before the load call, so the result is caught even if it
            // is raised during that call.
            AndroidNotificationManager.Instance.LocadAppLaunchNotificationId();
        }

        private void OnNotificationIdLoaded(int notificationId)
        {
            // Only non-negative ids are reported to tracking as an app start from a notification.
            if (notificationId >= 0)
            {
                this.trackingService.TrackAppStartFromNotification(notificationId);
            }
        }

        public void ScheduleLocalNotification(int id, string title, string message, int seconds)
        {
            // Scheduling does nothing while disabled, so callers need not check the setting
            // themselves.
            if (this.NotificationsEnabled == false) return;

            AndroidNotificationBuilder builder = new AndroidNotificationBuilder(id, title, message, seconds);
            builder.SetWakeLockTime(0); // Wake device lock time. In seconds.
            builder.SetSilentNotification(); // No sound and vibration
            builder.ShowIfAppIsForeground(false);

            AndroidNotificationManager.Instance.ScheduleLocalNotification(builder);
        }

        public void CancelLocalNotification(int id)
        {
            AndroidNotificationManager.Instance.CancelLocalNotification(id, true);
        }

        public override void CancelAllLocalnotifications()
        {
            AndroidNotificationManager.Instance.CancelAllLocalNotifications();
        }

        public override void ClearAllLocalnotifications()
        {
            AndroidNotificationManager.Instance.HideAllNotifications();
        }

    }
}
