// Stand-in for the Android local-notification plugin's AndroidNotificationBuilder (global namespace), written for this project's callers.

/// <summary>
/// One local notification: id, texts and delay, plus the options the game sets.
/// </summary>
public class AndroidNotificationBuilder
{
    public int Id { get; private set; }
    public string Title { get; private set; }
    public string Message { get; private set; }
    public int DelayInSeconds { get; private set; }
    public int WakeLockTime { get; private set; }
    public bool Silent { get; private set; }
    public bool ShowIfForeground { get; private set; } = true;

    public AndroidNotificationBuilder(int id, string title, string message, int delayInSeconds)
    {
        Id = id;
        Title = title;
        Message = message;
        DelayInSeconds = delayInSeconds;
    }

    /// <summary>Seconds the device is kept awake when the notification fires; 0 = not woken.</summary>
    public AndroidNotificationBuilder SetWakeLockTime(int seconds)
    {
        WakeLockTime = seconds;
        return this;
    }

    /// <summary>No sound and no vibration.</summary>
    public AndroidNotificationBuilder SetSilentNotification()
    {
        Silent = true;
        return this;
    }

    public AndroidNotificationBuilder ShowIfAppIsForeground(bool show)
    {
        ShowIfForeground = show;
        return this;
    }
}
