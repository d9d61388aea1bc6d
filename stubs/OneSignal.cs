// Stand-in for the OneSignal push service: init prints that the service started; no pushes arrive.
using UnityEngine;

public class OneSignal
{
    public enum OSInFocusDisplayOption { Notification }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static OSInFocusDisplayOption inFocusDisplayType;

    public static Builder StartInit(string appId)
    {
        return new Builder();
    }

    public class Builder
    {
        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            return this;
        }

        public void EndInit()
        {
            Debug.Log("[OneSignal] push service started");
        }
    }
}

public class OSNotificationOpenedResult
{
}

namespace OneSignalPush.MiniJSON
{
    public static class Json
    {
    }
}
