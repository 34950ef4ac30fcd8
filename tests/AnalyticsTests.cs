/*
 * Checks that starting a mission, buying a car, the final distance and booster purchases each
 * leave an analytics event with the expected fields. It also checks that a gold or premium balance
 * beyond its limits raises a "cheater" event and is reset. Each event is read back from
 * WellalorAnalytics.Events through Last, which takes the newest entry with the given key.
 */
using System.Collections;
using System.Linq;
using Xunit;

public class AnalyticsTests : TestBase
{
    static Hashtable Last(string id)
    {
        // Enumerable.Last with a predicate throws InvalidOperationException when no event has the
        // key, so a missing report fails the test here rather than giving null.
        return WellalorAnalytics.Events.Last(e => e.Key == id).Value;
    }

    [Fact]
    public void MissionStartAndPurchasesAreReportedWithTheirOptions()
    {
        GameHost.Boot(dataPath);
        Race.raceCombos = DataModel.PlayerInfo.raceCombos.Clone(); // as StartRaceButton does
        var mission = new MissionData { index = 3, state = MissionPick.State.DIFFICULT };
        DataModel.RaceManager.PrepareRace(mission);
        var start = Last("Started mission");
        Assert.Equal(3, start["Mission"]);
        Assert.Equal(false, start["Passed before"]);
        Assert.Equal("DIFFICULT", start["State"]);

        // Clears the action counters first so that the BuyCar count checked below is exactly the
        // one purchase made next.
        UserActionsManager.Instance.Reset();
        new CarBuyableItem { id = "CarComet" }.MarkAsBought();
        Assert.Equal("CarComet", Last("Bought car")["id"]);
        Assert.Equal(1, UserActionsManager.Instance.GetCount(UserActionCategory.BuyCar));

        GameAnalyticsEvents.ReportFinalDistance(12);
        Assert.Equal("12", Last("Distance")["distance"]);
        GameAnalyticsEvents.BoughtBooster(BoosterType.Money);
        Assert.Equal("Money", Last("BoughtBooster")["booster"]);
    }

    [Fact]
    public void BalancesOverTheLimitsFlagACheaterAndAreReset()
    {
        GameHost.Boot(dataPath);
        var p = DataModel.PlayerInfo;
        int delta = 0;
        p.MoneyChanged += d => delta = d;
        p.Gold = 9999999;
        p.Gold = 20000000; // set while still under the limit
        Assert.Equal(20000000, (int)p.Gold);
        Assert.False(p.IsCheater);
        // Dropping straight from 20000000 to 5 is what flags the cheater, yet MoneyChanged still
        // gets the requested change, 5 - 20000000 = -19999995, while the stored gold ends
        // somewhere in 0..299.
        p.Gold = 5;
        Assert.True(p.IsCheater);
        Assert.InRange((int)p.Gold, 0, 299);
        Assert.Equal(5 - 20000000, delta);
        Assert.Single(WellalorAnalytics.Events, e => e.Key == "cheater");

        // The premium jump from 10000 to 1 counts as a second offence: it adds a second "cheater"
        // event and leaves premium at 0.
        p.Premium = 10000;
        p.Premium = 1;
        Assert.Equal(0, (int)p.Premium);
        Assert.Equal(2, WellalorAnalytics.Events.Count(e => e.Key == "cheater"));
    }
}
