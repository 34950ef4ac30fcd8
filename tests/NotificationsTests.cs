/*
 * Tests for local reminder scheduling: ScheduleLocalNotifications registers notification types,
 * schedules reminders when the app pauses, cancels them on return and schedules them again on
 * quit, and adds a spin reminder tied to the daily bonus time. Scheduler instantiates the
 * Configurator prefab from Resources before adding the component, and Types reads back each
 * scheduled notification's "type" user-info value.
 */
using System;
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class NotificationsTests : TestBase
{
    static ScheduleLocalNotifications Scheduler()
    {
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Data/Configurator"));
        var s = new GameObject().AddComponent<ScheduleLocalNotifications>();
        s.oneDayNotification = s.threeDaysNotification = s.sevenDaysNotification = true;
        return s;
    }

    static string[] Types()
    {
        return NPBinding.NotificationService.ScheduledNotifications.Select(n => (string)n.UserInfo["type"]).ToArray();
    }

    [Fact]
    public void RemindersAreScheduledOnPauseAndCancelledOnReturn()
    {
        Scheduler();
        // A notification scheduled before start-up is expected to be gone after the first frame,
        // so start-up cancels everything.
        NPBinding.NotificationService.ScheduleLocalNotification(new CrossPlatformNotification());
        Host.Step(0.02f);
        Assert.Empty(NPBinding.NotificationService.ScheduledNotifications);
        Assert.Equal(NotificationType.Alert | NotificationType.Badge | NotificationType.Sound, NPBinding.NotificationService.RegisteredTypes);

        Application.SendPause(true);
        // One reminder per enabled flag, in the order 1, 3 and 7.
        Assert.Equal(new[] { "1", "3", "7" }, Types());
        var first = NPBinding.NotificationService.ScheduledNotifications[0];
        Assert.Equal("The road is waiting for you!", first.AlertBody);
        Assert.Equal("push.wav", first.SoundName);
        Assert.Equal("Racing", first.AndroidProperties.ContentTitle);
        // The first reminder fires about a day ahead, within a tolerance of 0.1 hours.
        Assert.InRange((first.FireDate - DateTime.Now).TotalHours, 23.9, 24.1);

        Application.SendPause(false);
        Assert.Empty(NPBinding.NotificationService.ScheduledNotifications);
        Application.Quit();
        // Quitting twice still leaves three reminders, so scheduling replaces the earlier set
        // instead of appending to it.
        Application.Quit();
        Assert.Equal(3, NPBinding.NotificationService.ScheduledNotifications.Count);
    }

    [Fact]
    public void SpinReminderOnlyWhenDailyBonusIsAtLeastThreeMinutesAway()
    {
        var s = Scheduler();
        s.oneDayNotification = s.threeDaysNotification = s.sevenDaysNotification = false;
        // The bonus time is a day ago plus 2 minutes, so the bonus is ready in 2 minutes, which is
        // under three, and no spin reminder is scheduled.
        PlayerPrefs.SetString("dailyBonusTime", DateTime.Now.AddDays(-1).AddMinutes(2).Ticks.ToString());
        Application.SendPause(true);
        Assert.Empty(Types());
        // An hour ago leaves about 23 hours to wait, so one reminder of type 0 is scheduled.
        PlayerPrefs.SetString("dailyBonusTime", DateTime.Now.AddHours(-1).Ticks.ToString());
        Application.SendPause(true);
        Assert.Equal(new[] { "0" }, Types());
        Assert.Equal("Your daily bonus is ready!", NPBinding.NotificationService.ScheduledNotifications[0].AlertBody);
    }
}
