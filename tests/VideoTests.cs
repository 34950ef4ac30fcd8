/*
 * Boots the game and checks gold payouts from watching videos: a direct gold video, and a race run
 * with the Money booster selected, crashed, finished, then paid again by the x2 button.
 */
using System.Linq;
using ObreDor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VideoTests : TestBase
{
    [Fact]
    public void WatchingAVideoForGoldPays1500()
    {
        Play.Boot(dataPath);
        var button = new GameObject("BuyVideo").AddComponent<ButtonBuyVideo>();
        GameHost.Press(button);
        Assert.Equal(2000, (int)DataModel.PlayerInfo.Gold);
    }

    [Fact]
    public void MoneyBoosterFromAVideoDoublesRaceGoldAndTheX2VideoPaysItAgain()
    {
        Play.Boot(dataPath);
        var lobby = InstancePool.Get<LobbyMap>();
        GameHost.Press(lobby.raceEasyButton.GetComponent<StartRaceButton>());
        var booster = Windows.GetLastWindow();
        var money = booster.GetComponentsInChildren<SelectBooster>().First(b => b.type == BoosterType.Money);
        // A short run lets the booster window settle before the Money booster is checked as
        // unselected.
        GameHost.Run(0.1f);
        Assert.False(money.State);
        money.GetComponent<Button>().onClick.Invoke();
        Assert.True(money.State);
        GameHost.Press(booster.GetComponentInChildren<SimpleStartRaceButton>());
        // Waits up to 15 s for player control to become active, failing if the race never starts.
        Assert.True(GameHost.RunUntil(() => PlayerControl.instance != null && PlayerControl.instance.isActive, 15f));

        var race = DataModel.RaceManager.CurrentRace;
        Assert.Equal(2f, race.GoldBonus);
        // The booster doubles the race's own GoldBonus only; the combo gold bonus stays at 1.
        Assert.Equal(1f, DataModel.PlayerInfo.raceCombos.goldBonus);
        GameHost.Run(6f);
        Play.CrashUntilOver();
        GameHost.Press(ReviveManager.Instance.finishGO);
        GameHost.Run(0.5f);
        var finish = Play.Finish();
        // For example, a pureGold of 300 gives race.Gold 600, and the finish screen shows "x2"
        // with 300 as bonus gold.
        Assert.Equal((int)race.pureGold * 2, (int)race.Gold);
        Assert.Equal(Localization.Format("BoosterValueKey", "x2"), finish.boosterBonus.text);
        Assert.Equal(race.pureGold.ToString(), finish.boosterBonusGold.text);
        Assert.Equal(500 + race.Gold, (int)DataModel.PlayerInfo.Gold);

        GameHost.Press(finish.cashX2Button);
        Assert.False(finish.cashX2Button.activeSelf);
        // The x2 button hides itself and adds race.Gold once more, so 500 + 600 + 600 = 1700 in
        // the example.
        Assert.Equal(500 + 2 * race.Gold, (int)DataModel.PlayerInfo.Gold);
    }
}
