/*
 * Keeps local reminders scheduled only while the app is paused or closed: pausing or quitting
 * schedules a fresh set, while starting or resuming cancels them all. Schedule clears everything
 * first, then adds a daily-bonus reminder and whichever of the 1-, 3- and 7-day reminders the
 * inspector flags turn on. While the component is enabled, it also reports notification receipt
 * and app launches from notifications to AppMetrica.
 */
using System;
using System.Collections;
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;
using Debug = UnityEngine.Debug;

public class ScheduleLocalNotifications : MonoBehaviour {

    public bool oneDayNotification = false;
    public bool threeDaysNotification = false;
    public bool sevenDaysNotification = false;

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Schedule();
        }
        else
        {
            CancelAll();
        }
    }

    void CancelAll()
    {
        LocalNotifications.CancelAllLocalNotifications();
    }

    void OnApplicationQuit() {
        Schedule();
    }

    void Start() {
        
        // Registers alert, badge and sound types, then cancels reminders left from the previous
        // session so none fire during play.
        NPBinding.NotificationService.RegisterNotificationTypes(NotificationType.Alert | NotificationType.Badge | NotificationType.Sound);

        CancelAll();
    }

    void Schedule() {
        // Both OnApplicationPause and OnApplicationQuit call Schedule, so clearing first stops the
        // reminders from piling up as duplicates.
        CancelAll();

        TimeSpan timeLeft = DailyBonusController.TimeSpan;

        // A spin reminder is only added when at least 3 minutes remain, so 2m30s left adds none.
        // The delay is cut down to whole seconds.
        if (timeLeft.TotalMinutes >= 3)
        {
            string text = Localization.Get("SpinPushKey");
            LocalNotifications.CreateLocalNotification(text, (long)timeLeft.TotalSeconds);
        }

        if (oneDayNotification)
        {
            string text = Localization.Get("Push1TextKey");
            // The delays are in seconds (86400, 259200 and 604800), so their "type" entries come
            // out as 1, 3 and 7.
            LocalNotifications.CreateLocalNotification(text, 1 * 24 * 60 * 60);
        }

        if (threeDaysNotification)
        {
            string text = Localization.Get("Push3TextKey");
            LocalNotifications.CreateLocalNotification(text, 3 * 24 * 60 * 60);
        }


        if (sevenDaysNotification)
        {
            string text = Localization.Get("Push7TextKey");
            LocalNotifications.CreateLocalNotification(text, 7 * 24 * 60 * 60);
        }
    }

    void OnEnable ()
    {
        // Register for mobile notification events
        NotificationService.DidFinishRegisterForRemoteNotificationEvent  	+= DidFinishRegisterForRemoteNotificationEvent;
        NotificationService.DidLaunchWithLocalNotificationEvent 		    += DidLaunchWithLocalNotificationEvent;
        NotificationService.DidLaunchWithRemoteNotificationEvent 		    += DidLaunchWithRemoteNotificationEvent;
        NotificationService.DidReceiveLocalNotificationEvent                += DidReceiveLocalNotificationEvent;
        NotificationService.DidReceiveRemoteNotificationEvent 			    += DidReceiveRemoteNotificationEvent;
    }

    void DidReceiveRemoteNotificationEvent(CrossPlatformNotification _notification)
    {
        AppMetrica.Instance.ReportEvent("received remote notification");
    }

    void DidReceiveLocalNotificationEvent(CrossPlatformNotification notification)
    {
        if (notification.UserInfo != null)
        {
            // UserInfo is copied into a Hashtable to use as event parameters. Notifications
            // without UserInfo are not reported at all.
            var notificationParams = new Hashtable(notification.UserInfo);
            AppMetrica.Instance.ReportEvent("received local notification", notificationParams);
        }
    }

    void DidLaunchWithRemoteNotificationEvent(CrossPlatformNotification _notification)
    {
        AppMetrica.Instance.ReportEvent("came from remote notifications");
    }

    void DidLaunchWithLocalNotificationEvent(CrossPlatformNotification notification)
    {
        if (notification.UserInfo != null)
        {
            var notificationParams = new Hashtable(notification.UserInfo);
            AppMetrica.Instance.ReportEvent("came from local notification", notificationParams);
        }
    }


    void DidFinishRegisterForRemoteNotificationEvent(string _devicetoken, string _error)
    {

    }

    /// <summary>
    /// The events are static, so without this they would keep calling a component that has been
    /// disabled or destroyed.
    /// </summary>
    void OnDisable ()
    {
        // Deregister from events
        NotificationService.DidFinishRegisterForRemoteNotificationEvent     -= DidFinishRegisterForRemoteNotificationEvent;
        NotificationService.DidLaunchWithLocalNotificationEvent             -= DidLaunchWithLocalNotificationEvent;
        NotificationService.DidLaunchWithRemoteNotificationEvent            -= DidLaunchWithRemoteNotificationEvent;
        NotificationService.DidReceiveLocalNotificationEvent                -= DidReceiveLocalNotificationEvent;
        NotificationService.DidReceiveRemoteNotificationEvent               -= DidReceiveRemoteNotificationEvent;
    }
}
