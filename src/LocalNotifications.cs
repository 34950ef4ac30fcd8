/*
 * Builds cross-platform local notifications and schedules or cancels them through the native
 * notification service. CreateNotification fills in the body, fire time, repeat interval, user
 * info and iOS and Android properties. CreateLocalNotification adds a sound to that notification
 * and passes it to the scheduler.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

using System.Collections;
using System.Collections.Generic;
using System;

public class LocalNotifications
{
    #region Local Notification API methods

    private static CrossPlatformNotification CreateNotification(string text, long delaySeconds, eNotificationRepeatInterval repeatInterval)
    {
        IDictionary dict = new Dictionary<string, string>();
        // The "type" entry holds the delay in whole days, found by integer division. For example,
        // 259200 seconds gives 259200/60/60/24 = 3, and any delay under 86400 seconds gives "0".
        // The receive and launch handlers in ScheduleLocalNotifications report this dictionary as
        // event parameters.
        dict.Add("type", (delaySeconds / 60 / 60 / 24).ToString());

        // Set iOS specific properties.
        CrossPlatformNotification.iOSSpecificProperties _iosProperties = new CrossPlatformNotification.iOSSpecificProperties()
        {
            HasAction = true,
            AlertAction = null
        };

        // Set Android specific properties.
        CrossPlatformNotification.AndroidSpecificProperties _androidProperties = new CrossPlatformNotification.AndroidSpecificProperties()
        {
            ContentTitle = Configurator.Instance.CurrentConfiguration.name,
            TickerText = text
        };

        // Create new notification with "date" property.
        return new CrossPlatformNotification()
        {
            AlertBody = text,
            FireDate = System.DateTime.Now.AddSeconds(delaySeconds),
            RepeatInterval = repeatInterval,
            UserInfo = dict,
            iOSProperties = _iosProperties,
            AndroidProperties = _androidProperties
        };
    }

    /// <summary>
    /// With the default NONE interval the notification fires only once.
    /// </summary>
    public static void CreateLocalNotification(string text, long delaySeconds, eNotificationRepeatInterval repeatInterval = eNotificationRepeatInterval.NONE)
    {
        var n = CreateNotification(text, delaySeconds, repeatInterval);
        n.SoundName = "push.wav";
        NPBinding.NotificationService.ScheduleLocalNotification(n);
    }

    public static void CancelAllLocalNotifications()
    {
        NPBinding.NotificationService.CancelAllLocalNotification();
    }



    #endregion
}
