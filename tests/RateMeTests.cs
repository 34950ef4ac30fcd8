/*
 * Rate-me tests: RateMeController counts launches and shows the prompt through RateMeShower when
 * RateMeDelegate.CanRate allows it, and the prompt's buttons pay a bonus, open the store page or a
 * support mail, or stop further prompts. Press clicks a named child button of the newest window.
 */
using ObreDor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RateMeTests : TestBase
{
    static void Press(string button)
    {
        Windows.GetLastWindow().transform.Find(button).GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void LoyalPlayerIsAskedPaidThirtyGoldAndSentToTheStoreOnce()
    {
        GameHost.Boot(dataPath);
        int windows = Windows.GetCountCreated();
        DataModel.Inventory.AddCar(new CarBuyableItem { id = "CarBolt" });
        // Starting at 4, the launch counted on start makes 5, which together with two cars is
        // enough to show the prompt.
        RateMeController.LaunchCount = 4;
        new GameObject("RateMe").AddComponent<RateMeController>();
        new GameObject("Shower").AddComponent<RateMeShower>();
        Host.Step(0.02f);
        Assert.Equal(5, RateMeController.LaunchCount);
        Assert.Equal(windows + 1, Windows.GetCountCreated());

        int gold = DataModel.PlayerInfo.Gold;
        // The first Yes pays 30 gold; the second opens the store page, stops further prompts and
        // closes the window.
        Press("YesButton");
        Assert.Equal(gold + 30, (int)DataModel.PlayerInfo.Gold);
        Press("YesButton");
        Assert.Equal("http://play.google.com/store/apps/details?id=com.example.racing", Application.LastOpenedUrl);
        Assert.True(RateMeController.RateCancelled);
        Assert.Equal(windows, Windows.GetCountCreated());

        // Once prompts are cancelled, StartShow creates no window.
        RateMeController.StartShow();
        Assert.Equal(windows, Windows.GetCountCreated());
    }

    [Fact]
    public void NoOffersSupportMail()
    {
        GameHost.Boot(dataPath);
        RateMeController.ForceShow();
        Press("NoButton");
        // Yes after No opens a mail link instead of the store and does not stop prompts.
        Press("YesButton");
        Assert.StartsWith("mailto:support@studio.example", Application.LastOpenedUrl);
        Assert.False(RateMeController.RateCancelled);
    }

    [Fact]
    public void PromptNeedsEnoughLaunchesAndTwoCars()
    {
        GameHost.Boot(dataPath);
        Assert.False(RateMeDelegate.CanRate(false, 100)); // one car
        DataModel.Inventory.AddCar(new CarBuyableItem { id = "CarBolt" });
        // With two cars the default threshold is 5 launches, a true first argument blocks the
        // prompt, and a RateUsFrequency of 2 lowers the threshold.
        Assert.False(RateMeDelegate.CanRate(false, 4));
        Assert.True(RateMeDelegate.CanRate(false, 5));
        Assert.False(RateMeDelegate.CanRate(true, 5));
        WellalorConfig.Set("RateUsFrequency", 2);
        Assert.True(RateMeDelegate.CanRate(false, 2));
    }
}
