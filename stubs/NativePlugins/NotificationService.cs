// Stand-in for VoxelBusters NativePlugins notifications: scheduled local notifications are kept in a list a run can read.
using System;
using System.Collections;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
    public delegate void ReceivedNotificationResponse(CrossPlatformNotification notification);
    public delegate void RegisterForRemoteNotificationCompletion(string deviceToken, string error);

    [Flags]
    public enum NotificationType { Badge = 1, Sound = 2, Alert = 4 }

    public enum eNotificationRepeatInterval { NONE }

    public class CrossPlatformNotification
    {
        public class iOSSpecificProperties
        {
            public bool HasAction { get; set; }
            public string AlertAction { get; set; }
        }

        public class AndroidSpecificProperties
        {
            public string ContentTitle { get; set; }
            public string TickerText { get; set; }
        }

        public string Identifier { get; internal set; }
        public string AlertBody { get; set; }
        public DateTime FireDate { get; set; }
        public eNotificationRepeatInterval RepeatInterval { get; set; }
        public IDictionary UserInfo { get; set; }
        public string SoundName { get; set; }
        public iOSSpecificProperties iOSProperties { get; set; }
        public AndroidSpecificProperties AndroidProperties { get; set; }
    }

    public class NotificationService
    {
        public static event RegisterForRemoteNotificationCompletion DidFinishRegisterForRemoteNotificationEvent;
        public static event ReceivedNotificationResponse DidLaunchWithLocalNotificationEvent;
        public static event ReceivedNotificationResponse DidLaunchWithRemoteNotificationEvent;
        public static event ReceivedNotificationResponse DidReceiveLocalNotificationEvent;
        public static event ReceivedNotificationResponse DidReceiveRemoteNotificationEvent;

        public NotificationType RegisteredTypes;
        public readonly List<CrossPlatformNotification> ScheduledNotifications = new List<CrossPlatformNotification>();
        int lastId;

        static NotificationService()
        {
            UnityEngine.Host.Resetting += () =>
            {
                DidFinishRegisterForRemoteNotificationEvent = null;
                DidLaunchWithLocalNotificationEvent = null;
                DidLaunchWithRemoteNotificationEvent = null;
                DidReceiveLocalNotificationEvent = null;
                DidReceiveRemoteNotificationEvent = null;
            };
        }

        /// <summary>
        /// Only stores the types and registers nothing with the system.
        /// </summary>
        public void RegisterNotificationTypes(NotificationType types)
        {
            RegisteredTypes = types;
        }

        /// <summary>
        /// The notification is only kept in ScheduledNotifications and is never delivered, so no
        /// event above is raised. Identifiers count up from 1 for each service instance.
        /// </summary>
        public string ScheduleLocalNotification(CrossPlatformNotification notification)
        {
            notification.Identifier = (++lastId).ToString();
            ScheduledNotifications.Add(notification);
            return notification.Identifier;
        }

        public void CancelAllLocalNotification()
        {
            ScheduledNotifications.Clear();
        }
    }
}
