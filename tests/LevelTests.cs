/*
 * Checks levelling. Race actions are counted by UserActionsManager, and CheckLevelUpOnFinish
 * raises the level once the goals are met. LockOnLevel objects lock or unlock against the level or
 * a remote-config override. Goals come from RandomUserActionsPool, and TimeTrialSettings look up
 * their data by colour and difficulty.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : TestBase
{
    /// <summary>
    /// Builds a LockOnLevel with every reference it touches when it updates; a null key means
    /// neededLevel is not replaced from remote config.
    /// </summary>
    static LockOnLevel Lock(int needed, string key)
    {
        var l = new GameObject().AddComponent<LockOnLevel>();
        l.neededLevel = needed;
        l.prefsLevelKey = key;
        l.lockedGameObject = new GameObject();
        l.unlockedGameObject = new GameObject();
        l.button = l.gameObject.AddComponent<Button>();
        l.label = l.gameObject.AddComponent<TextMeshProUGUI>();
        return l;
    }

    [Fact]
    public void ActionsInARaceRaiseTheLevelOnceAndUnlockItems()
    {
        Object.Instantiate(Resources.Load<GameObject>("Data/TimeTrialSettings"));
        var car = new CarBuyableItem();
        // minLevel is private, so it is set through reflection to make the car need level 2.
        typeof(BuyableItem).GetField("minLevel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(car, 2);
        Assert.Equal(1, LevelManager.Instance.Level);
        Assert.False(car.MinLevelOk);

        UserActionsManager.Instance.Reset(); // as a race start does
        GameAnalyticsEvents.ReportDistance(1.5f);
        GameAnalyticsEvents.ReportDistance(1.5f);
        GameAnalyticsEvents.ReportScore(300);
        GameAnalyticsEvents.ReportNearMiss();
        GameAnalyticsEvents.ReportNearMiss(2);
        GameAnalyticsEvents.ReportMaxCombo(2);
        GameAnalyticsEvents.ReportMaxCombo(1);
        Assert.Equal(2, UserActionsManager.Instance.GetCount(UserActionCategory.Combo));
        // Distances add up to a count of 3 (1.5 + 1.5), while the combo count keeps the highest
        // value reported, 2, and is not lowered by the later 1.
        Assert.Equal(3, UserActionsManager.Instance.GetCount(UserActionCategory.Distance));

        var finish = new GameObject().AddComponent<CheckLevelUpOnFinish>();
        finish.Check();
        finish.Check();
        // Checking twice raises the level only once, from 1 to 2.
        Assert.Equal(2, LevelManager.Instance.Level);
        // Levelling up clears the action counters, so Points, reported as 300 above, is back to 0.
        Assert.Equal(0, UserActionsManager.Instance.GetCount(UserActionCategory.Points));
        Assert.True(car.MinLevelOk);

        var open = Lock(2, null);
        var closed = Lock(3, null);
        Host.Step(0.02f);
        Assert.False(open.Locked);
        Assert.True(open.unlockedGameObject.activeSelf);
        Assert.True(closed.Locked);
        Assert.False(closed.button.enabled);
        Assert.True(closed.lockedGameObject.activeSelf);
        // A locked entry disables its button, shows its locked object and names the level it
        // needs.
        Assert.Equal("Level 3 required", closed.label.text);
    }

    [Fact]
    public void RemoteConfigOverridesNeededLevel()
    {
        WellalorConfig.Set("garageLevel", 1);
        var l = Lock(5, "garageLevel");
        Host.Step(0.02f);
        Assert.False(l.Locked);
        // The config value stored under the key replaces the neededLevel of 5, so level 1 is
        // enough.
        Assert.Equal(1, l.neededLevel);
    }

    [Fact]
    public void GoalsGrowWithLevelAndAreStablePerLevel()
    {
        var pool = new RandomUserActionsPool();
        pool.actions = new System.Collections.Generic.List<UserAction> { new UserAction { category = UserActionCategory.Crash, amount = 2, amountPerLevel = 3 } };
        Assert.Equal(2, pool.GetActionFromPool(0).amount);
        // The goal grows with the level: amount 2 at level 0 and 14 at level 5.
        Assert.Equal(14, pool.GetActionFromPool(5).amount);
        pool.actions.Clear();
        // An empty pool gives null rather than throwing.
        Assert.Null(pool.GetActionFromPool(1));
    }

    [Fact]
    public void NoLevelUpWhenGoalNotReachedOrPoolEmpty()
    {
        UserActionsManager.Instance.Reset();
        LevelManager.Instance.ForceLevelCheck(); // default goals, nothing done
        Assert.Equal(1, LevelManager.Instance.Level);

        var settings = new GameObject().AddComponent<TimeTrialSettings>();
        settings.randomActions = new RandomUserActionsPool { actions = new System.Collections.Generic.List<UserAction>() };
        LevelManager.Instance.ForceLevelCheck();
        // An empty goal pool likewise causes no level-up.
        Assert.Equal(1, LevelManager.Instance.Level);
    }

    [Fact]
    public void TimeTrialDataIsIndexedByColorThenDifficulty()
    {
        var settings = new GameObject().AddComponent<TimeTrialSettings>();
        settings.SendMessage("FillValues");
        var d = settings.GetTimeTrialData(RaceColor.Red, 3);
        Assert.Equal(RaceColor.Red, d.color);
        Assert.Equal(3, d.difficulty);
        // The entry for Red at difficulty 3 is the very object stored at distances[12].
        Assert.Same(settings.distances[12], settings.GetDistanceData(RaceColor.Red, 3));
        // Difficulty 6 is past the table, so the lookup throws ArgumentOutOfRangeException.
        Assert.Throws<System.ArgumentOutOfRangeException>(() => settings.GetTimeTrialData(RaceColor.Red, 6));
    }
}
