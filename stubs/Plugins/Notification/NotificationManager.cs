// Stand-in for the Android local-notification plug-in (NotificationManager, Notification): keeps what is scheduled and what is cancelled; nothing is shown.
using System.Collections.Generic;

public class Notification
{
    public Notification(string title, string text)
    {
        Title = title;
        Text = text;
    }

    public string Title { get; private set; }
    public string Text { get; private set; }
    public bool Sound { get; private set; }
    public bool Sticky { get; private set; }

    public void EnableSound(bool enable)
    {
        Sound = enable;
    }

    public void SetSticky(bool sticky)
    {
        Sticky = sticky;
    }
}

public static class NotificationManager
{
    /// <summary>
    /// Notifications waiting to fire, by id, with their delay in milliseconds.
    /// </summary>
    public static readonly Dictionary<int, KeyValuePair<Notification, long>> Scheduled = new Dictionary<int, KeyValuePair<Notification, long>>();

    /// <summary>
    /// Every id cancelled, in order.
    /// </summary>
    public static readonly List<int> Cancelled = new List<int>();

    public static void ShowNotification(int id, Notification notification, long delayMs, long smallIcon)
    {
        Scheduled[id] = new KeyValuePair<Notification, long>(notification, delayMs);
    }

    public static void Cancel(int id)
    {
        Scheduled.Remove(id);
        Cancelled.Add(id);
    }
}
