// Stand-in for the Android local-notification plugin's AndroidNotificationManager (global namespace), written for this project's callers.
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps what the game asks of the system's notifications, for tests to read: the notifications
/// scheduled and not cancelled (one per id), the ids cancelled, and how often the tray was
/// cleared. The app was not started from a notification unless a test sets
/// LaunchNotificationId.
/// </summary>
public class AndroidNotificationManager
{
    static AndroidNotificationManager instance;

    public static AndroidNotificationManager Instance
    {
        get { return instance ?? (instance = new AndroidNotificationManager()); }
    }

    public event Action<int> OnNotificationIdLoaded = delegate { };

    /// <summary>Id of the notification that launched the app; negative = none.</summary>
    public int LaunchNotificationId = -1;

    public readonly List<AndroidNotificationBuilder> Scheduled = new List<AndroidNotificationBuilder>();
    public readonly List<int> CancelledIds = new List<int>();
    public int AllCancelledCount { get; private set; }
    public int HiddenCount { get; private set; }

    /// <summary>Answers OnNotificationIdLoaded with the launch notification's id (sic: the plugin's spelling).</summary>
    public void LocadAppLaunchNotificationId()
    {
        OnNotificationIdLoaded(LaunchNotificationId);
    }

    /// <summary>A notification with the same id replaces the scheduled one.</summary>
    public void ScheduleLocalNotification(AndroidNotificationBuilder builder)
    {
        Scheduled.RemoveAll(n => n.Id == builder.Id);
        Scheduled.Add(builder);
    }

    /// <summary>The flag asks to remove it from the tray too, should it be showing.</summary>
    public void CancelLocalNotification(int id, bool clearFromTray)
    {
        Scheduled.RemoveAll(n => n.Id == id);
        CancelledIds.Add(id);
    }

    public void CancelAllLocalNotifications()
    {
        CancelledIds.AddRange(Scheduled.ConvertAll(n => n.Id));
        Scheduled.Clear();
        AllCancelledCount++;
    }

    /// <summary>Clears the tray; scheduled notifications stay.</summary>
    public void HideAllNotifications()
    {
        HiddenCount++;
    }
}
