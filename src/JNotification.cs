/*
 * Starts OneSignal push handling when isOnSignalPush is set, and manages three local reminder
 * notifications through UM_NotificationController. For each of the slots 0, 1 and 2, the id
 * returned by the controller is saved in PlayerPrefs under "NotificationId" plus the slot number.
 * On the next Start, these saved ids are used to cancel the pending reminders. Start cancels first
 * and schedules the new reminders half a second later.
 */
using UnityEngine;
using System;
using OneSignalPush.MiniJSON;
using System.Collections.Generic;
using SA.Common.Pattern;

public class JNotification : MonoBehaviour
{
    public static JNotification instance;

    private Action<string, Dictionary<string, object>, bool> ActionGameThriveNotificationReceived;
    /// <summary>
    /// Holds only the most recently scheduled id, so after SetFreshNotification it is slot 2's id,
    /// and CancleLastNotification cancels only that reminder.
    /// </summary>
    private int LastNotificationId;

    public bool isOnSignalPush = true;

    [HideInInspector]
    public int dailyrewardId = 4;

    /// <summary>
    /// Slot numbers used as PlayerPrefs key suffixes, and as fallback ids when no key is saved yet.
    /// </summary>
    int[] nIds = new int[] { 0, 1, 2 };

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (isOnSignalPush)
        {
            GoogleCloudMessageService.Instance.Init();

            OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID").
            HandleNotificationOpened(HandleNotificationOpened).
            EndInit();

            OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;

            ActionGameThriveNotificationReceived += HandleNotification;
        }

        // Old reminders are cancelled before new ones are scheduled, so each start replaces them
        // rather than stacking. The ids the device gave them are kept in PlayerPrefs.
        ClearHoursNotification();

        // Invoke finds the method by its name string, so renaming SetFreshNotification stops the
        // scheduling without any compile error.
        Invoke("SetFreshNotification", 0.5f);
    }

    public void SetFreshNotification()
    {
        // Delays are in seconds: 5 * 3600 = 18000 (5 hours), and 38 * 3600 = 136800 (38 hours),
        // which both later slots use.
        ScheduleLocalNotification("Time for fun, Tap to play ", 5 * 3600, nIds[0]);
        ScheduleLocalNotification("You are the best Archer, Tap to play", 38 * 3600, nIds[1]);
        ScheduleLocalNotification("Few Levels are Left Tap to complete know", 38 * 3600, nIds[2]);
    }

    public void ClearHoursNotification()
    {
        for (int i = 0; i < nIds.Length; i++)
        {
            // When the key is missing, GetInt returns the slot number itself, so a first run
            // cancels ids 0, 1 and 2.
            UM_NotificationController.Instance.CancelLocalNotification(PlayerPrefs.GetInt("NotificationId" + nIds[i], nIds[i]));
        }
    }

    public void ShowNotificationPopUp()
    {
        UM_NotificationController.Instance.ShowNotificationPoup("Hello", "Notification popup test");
    }

    public void ScheduleLocalNotification(string msg, int _seconds, int id)
    {
        LastNotificationId = UM_NotificationController.Instance.ScheduleLocalNotification(Application.productName, msg, _seconds);
        // For example, slot 1 stores its id under "NotificationId1", which ClearHoursNotification
        // reads back.
        PlayerPrefs.SetInt("NotificationId" + id, LastNotificationId);
    }

    public void CancleLastNotification()
    {
        UM_NotificationController.Instance.CancelLocalNotification(LastNotificationId);
    }

    public void CancleAllNotification()
    {
        UM_NotificationController.Instance.CancelAllLocalNotifications();
    }

    public void ToastMessage(string msg)
    {
        AndroidNotificationManager.Instance.ShowToastNotification(msg);
    }

    void Update()
    {

    }

    private void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        if (additionalData != null)
        {
            if (additionalData.ContainsKey("discount"))
            {

            }

            if (additionalData.ContainsKey("bonusCredits"))
            {

            }
        }
    }

    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {

    }
}
