// Stand-in for the device's notifications: local notifications are kept in a list; popups and toasts are printed.
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> where T : new()
    {
        public static readonly T Instance = new T();
    }
}

public class GoogleCloudMessageService : SA.Common.Pattern.Singleton<GoogleCloudMessageService>
{
    public void Init()
    {
        Debug.Log("[Notifications] cloud messaging started");
    }
}

public class UM_NotificationController : SA.Common.Pattern.Singleton<UM_NotificationController>
{
    public class Entry
    {
        public int Id;
        public int Seconds;
    }

    public List<Entry> Scheduled = new List<Entry>();
    int nextId;

    static UM_NotificationController()
    {
        Engine.OnReset += () =>
        {
            Instance.Scheduled.Clear();
            Instance.nextId = 0;
        };
    }

    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        Entry e = new Entry { Id = nextId++, Seconds = seconds };
        Scheduled.Add(e);
        Debug.Log("[Notifications] scheduled #" + e.Id + " in " + seconds + "s: " + title + " - " + message);
        return e.Id;
    }

    public void CancelLocalNotification(int id)
    {
        Scheduled.RemoveAll(e => e.Id == id);
        Debug.Log("[Notifications] cancelled #" + id);
    }

    public void CancelAllLocalNotifications()
    {
        Scheduled.Clear();
        Debug.Log("[Notifications] cancelled all");
    }

    public void ShowNotificationPoup(string title, string message)
    {
        Debug.Log("[Notifications] popup: " + title + " - " + message);
    }
}

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
    public void ShowToastNotification(string msg)
    {
        Debug.Log("[Notifications] toast: " + msg);
    }
}
