/*
 * Base class for local notification services that keeps an on/off setting in PlayerPrefs and
 * offers virtual hooks for platform-specific cancelling and clearing. Subclasses call LoadSettings
 * at start-up and subscribe OnApplicationPaused to the injected pause signal. Setting
 * NotificationsEnabled to false cancels scheduled notifications. Every set then saves the value
 * and raises NotificationEnableStatusChanged.
 */
using UnityEngine;
using Zenject;

namespace Briletec {

    public abstract class AbstractLocalNotificationService {

        /// <summary>
        /// Starts with an empty delegate, so the setter can invoke it without a null check when
        /// nobody listens.
        /// </summary>
        public event System.Action<bool> NotificationEnableStatusChanged = delegate { };

        [Inject] protected ApplicationPauseStatusChangedSignal applicationPauseStatusChangedSignal;

        private bool notificationsEnabled = true;

        private const string PlayerPrefsId = "PP_LocalNotificationEnabled";

        public bool NotificationsEnabled {
            get {
                return this.notificationsEnabled;
            } set {
                this.notificationsEnabled = value;
                // Disabling cancels scheduled notifications before saving. Enabling schedules
                // nothing again.
                if (notificationsEnabled == false)
                {
                    this.CancelAllLocalnotifications();
                }
                this.SaveSettings();
                this.NotificationEnableStatusChanged(this.notificationsEnabled);
            }
        }

        protected virtual void CheckAppWasStartedByNotification()
        {
        }

        protected void OnApplicationPaused(ApplicationPauseStatusChangedSignal.Parameter parameter)
        {
            // Shown notifications are cleared only when the app resumes, not when it pauses.
            if (parameter.IsPause == false)
            {
                this.ClearAllLocalnotifications();
            }
        }

        public void ToggleLocalNotifications() {
            this.NotificationsEnabled = !this.NotificationsEnabled;
        }

        protected void LoadSettings()
        {
            // A missing key defaults to 1, so notifications start enabled. Any stored value other
            // than 1 reads as disabled.
            this.notificationsEnabled = PlayerPrefs.GetInt(PlayerPrefsId, 1) == 1;
        }

        private void SaveSettings()
        {
            PlayerPrefs.SetInt(PlayerPrefsId, this.notificationsEnabled ? 1 : 0);
        }

        public virtual void CancelAllLocalnotifications()
        {
        }

        public virtual void ClearAllLocalnotifications()
        {
        }
    }
}
