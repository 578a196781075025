/*
 * Schedules and cancels local notifications by integer id with a delay in seconds. Because it
 * extends Zenject's IInitializable, the container calls Initialize, and
 * NotificationEnableStatusChanged reports changes to the enabled flag.
 */
namespace Briletec
{
	using System;
	using Zenject;

	public interface ILocalNotificationService : IInitializable
	{
		void RegisterForNotifications();

		void ScheduleLocalNotification(int id, string title, string message, int seconds);
		void CancelLocalNotification(int id);
		void CancelAllLocalnotifications();

		event Action<bool> NotificationEnableStatusChanged;
		bool NotificationsEnabled { get; set; }

		void ToggleLocalNotifications();
	}
}
