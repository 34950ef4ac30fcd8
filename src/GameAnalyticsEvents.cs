/*
 * Static reporting layer with two outputs. Purchases, final results, level progress and other
 * actions go to WellalorAnalytics.Report as named events with Hashtable parameters. In-run metrics
 * go to UserActionsManager.RegisterEvent, each under a UserActionCategory with a numeric amount.
 * ReportFinalDistance and ReportFinalPoints also pass their value to SocialPlayer before sending
 * the analytics event.
 */
using UnityEngine;
using System.Collections;
using GameAnalyticsSDK;

public class GameAnalyticsEvents
{
    public static void BoughtBooster(BoosterType booster)
    {
        var id = "BoughtBooster";
        // The booster enum is sent as its member name string.
        var options = new Hashtable { {"booster", booster.ToString()} };

        WellalorAnalytics.Report(id, options);
    }

    /// <summary>
    /// Every BuyableItem is reported under "Bought car", with its id as the only parameter,
    /// whatever the item type.
    /// </summary>
    public static void Buy(BuyableItem item)
    {
        var dictionary = new Hashtable
            {
                { "id", item.id }
            };

        WellalorAnalytics.Report("Bought car", dictionary);
    }

    #region METRICS
    public static void ReportDistance(float delta)
    {
        UserActionsManager.Instance.RegisterEvent(UserActionCategory.Distance, delta);
    }

    /// <summary>
    /// Each call adds exactly one ReviveCrash event; the reason value is not part of the registered
    /// data.
    /// </summary>
    public static void ReportRevive(ReviveReason reason)
    {
        UserActionsManager.Instance.RegisterEvent(UserActionCategory.ReviveCrash, 1);
    }

    public static void ReportCrash()
    {
        UserActionsManager.Instance.RegisterEvent(UserActionCategory.Crash, 1);
    }

    /// <summary>
    /// delta is the score gained since the last report, registered as a float.
    /// </summary>
    public static void ReportScore(float delta)
    {
        UserActionsManager.Instance.RegisterEvent(UserActionCategory.Points, delta);
    }

    public static void ReportOncomingLane(int delta)
    {
        UserActionsManager.Instance.RegisterEvent(UserActionCategory.OncomingLane, delta);
    }

    /// <summary>
    /// The combo value itself is passed as the amount, not a difference from an earlier value.
    /// </summary>
    public static void ReportMaxCombo(int max)
    {
        UserActionsManager.Instance.RegisterEvent(UserActionCategory.Combo, max);
    }

	/// <summary>
	/// Defaults to one near miss per call; pass a larger delta to count several at once.
	/// </summary>
	public static void ReportNearMiss(int delta = 1)
	{
		UserActionsManager.Instance.RegisterEvent(UserActionCategory.NearMiss, delta);
	}



    /// <summary>
    /// Sends the raw count to SocialPlayer and then the same value, converted to a string, under
    /// the "distance" key.
    /// </summary>
    public static void ReportFinalDistance(int count)
    {
        SocialPlayer.ReportDistance(count);


        var id = "Distance";
        var options = new Hashtable();
        options.Add("distance", count.ToString());

        WellalorAnalytics.Report(id, options);
    }
    /// <summary>
    /// Same order as ReportFinalDistance: the score goes to SocialPlayer first, then the string
    /// value goes under "points".
    /// </summary>
    public static void ReportFinalPoints(int count)
    {
        SocialPlayer.ReportScore(count);

        var id = "Points";
        var options = new Hashtable();
        options.Add("points", count.ToString());

        WellalorAnalytics.Report(id, options);
    }

    /// <summary>
    /// These event-only reports carry no parameter table.
    /// </summary>
    public static void ReportCheater()
    {
        WellalorAnalytics.Report("cheater");
    }

    public static void SendMail()
    {
        WellalorAnalytics.Report("send mail");
    }

    public static void Share()
    {
        WellalorAnalytics.Report("share");
    }

    #endregion


    #region LEVELS

    /// <summary>
    /// Unlike the final distance and points reports, the level events store the mission number as a
    /// boxed int, not a string.
    /// </summary>
    public static void FinishLevel(int level)
    {
        var id = "Finish Mission";
        var options = new Hashtable();
        options.Add("Mission", level);

        WellalorAnalytics.Report(id, options);
    }

    public static void FinishLevelTimeOut(int level)
    {
        var id = "Mission time-out";
        var options = new Hashtable();
        options.Add("Mission", level);

        WellalorAnalytics.Report(id, options);
    }

    /// <summary>
    /// Reports the mission's index and Passed value, and its state as the enum name string.
    /// </summary>
    public static void StartLevel(MissionData data)
    {
        var id = "Started mission";
        var options = new Hashtable();
        options.Add("Mission", data.index);
        options.Add("Passed before", data.Passed);
        options.Add("State", data.state.ToString());

        WellalorAnalytics.Report(id, options);
    }

    public static void GoToGarage(int level)
    {
        string id = "Go to garage on mission";
        var options = new Hashtable();
        options.Add("Mission", level);

        WellalorAnalytics.Report(id, options);
    }



    #endregion
}
