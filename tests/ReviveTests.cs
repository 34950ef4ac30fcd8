/*
 * Drives a booted game through crashes and revives. A crash kills the race and slows time, and the
 * revive window then offers a gold revive and a free revive. Once a revive is refused or the
 * allowance is spent, the finish window shows the crash caption. The middle test skips the UI and
 * the time loop: it calls the race model directly to trace the rising cost and each ReviveStatus
 * result.
 */
using ObreDor;
using UnityEngine;
using Xunit;

public class ReviveTests : TestBase
{
    [Fact]
    public void CrashOffersReviveForGoldThenGivingUpOpensTheFinishWindow()
    {
        Play.Boot(dataPath);
        var race = Play.StartRace();
        GameHost.Run(2f);
        // After this first crash the player still holds only the boot gold, so the gold press
        // below spends all of it and leaves 0.
        Play.CrashUntilOver();
        var revive = ReviveManager.Instance;
        Assert.Equal(RaceState.Killed, race.Status);
        Assert.True(Time.timeScale < 1f);
        Assert.True(revive.reviveGoldGO.gameObject.activeSelf);
        Assert.True(revive.reviveFreeGO.gameObject.activeSelf);

        GameHost.Press(revive.reviveGoldGO);
        Assert.Equal(RaceState.Playing, race.Status);
        Assert.Equal(0, (int)DataModel.PlayerInfo.Gold);
        Assert.Equal(race.StartingHealth, race.Health);
        Assert.True(PlayerControl.instance.isActive);
        GameHost.Run(1f);
        // Within a second of play after a revive, the slowed time scale is back to 1.
        Assert.Equal(1f, Time.timeScale, 2);

        Play.CrashUntilOver();
        // With 0 gold left and a higher cost, this press does nothing and the race stays killed.
        GameHost.Press(revive.reviveGoldGO);
        Assert.Equal(RaceState.Killed, race.Status);
        GameHost.Press(revive.finishGO);
        Assert.True(race.IsFinished);
        Assert.Equal(Localization.Get("CrashedKey"), Play.Finish().caption.text);
        // Finishing adds the race's earned gold to a balance that was 0, so the two are equal.
        Assert.Equal((int)race.Gold, (int)DataModel.PlayerInfo.Gold);
    }

    [Fact]
    public void ReviveCostsRiseFrom500To1500AndStopAfterThree()
    {
        Play.Boot(dataPath);
        // 2000 gold covers the first two costs, 500 + 1000, but not the third cost of 1500.
        DataModel.PlayerInfo.Gold = 2000;
        Race.raceCombos = new RaceCombos();
        var race = DataModel.RaceManager.StartRace();

        Assert.Equal(500, (int)race.ReviveCost);
        race.Kill();
        Assert.Equal(ReviveStatus.Success, race.Revive(ReviveReason.Gold));
        Assert.Equal(1500, (int)DataModel.PlayerInfo.Gold);
        Assert.Equal(1000, (int)race.ReviveCost);
        Assert.Equal(ReviveStatus.Success, race.Revive(ReviveReason.Gold));
        Assert.Equal(500, (int)DataModel.PlayerInfo.Gold);

        race.Kill();
        // The third cost is 1500 but only 500 remains, so the result is NoGold, nothing is charged
        // and the race stays killed.
        Assert.Equal(ReviveStatus.NoGold, race.Revive(ReviveReason.Gold));
        Assert.Equal(RaceState.Killed, race.Status);
        Assert.Equal(500, (int)DataModel.PlayerInfo.Gold);
        // A video revive makes no gold check and charges nothing, yet it still uses up the third
        // of the three revives.
        Assert.Equal(ReviveStatus.Success, race.Revive(ReviveReason.Video));
        Assert.Equal(500, (int)DataModel.PlayerInfo.Gold);
        // Once three revives are used, AllUsed comes back for any reason, and CanRevive gives it
        // even with ample gold.
        Assert.Equal(ReviveStatus.AllUsed, race.Revive(ReviveReason.Video));
        DataModel.PlayerInfo.Gold = 100000;
        Assert.Equal(ReviveStatus.AllUsed, race.CanRevive(ReviveReason.Gold));
    }

    [Fact]
    public void CrashAfterAllRevivesGoesStraightToTheFinishWindow()
    {
        Play.Boot(dataPath);
        var race = Play.StartRace();
        // Three free revives spend the whole allowance, so the fourth crash after the loop skips
        // the revive window.
        for (int i = 0; i < 3; i++)
        {
            Play.CrashUntilOver();
            // The first revive comes once the slow-down has eased time to a stop; time runs again after it.
            if (i == 0)
                GameHost.Run(450f, 1f);
            GameHost.Press(ReviveManager.Instance.reviveFreeGO);
            Assert.Equal(RaceState.Playing, race.Status);
            // Time eases back to 1 slowly after the first revive (six seconds allowed), and within
            // one second after the later ones.
            GameHost.Run(i == 0 ? 6f : 1f);
            Assert.Equal(1f, Time.timeScale, 2);
        }
        Play.CrashUntilOver();
        Assert.True(race.IsFinished);
        // The free-revive button was never shown for the last crash.
        Assert.False(ReviveManager.Instance.reviveFreeGO.showed);
        Assert.Equal(Localization.Get("CrashedKey"), Play.Finish().caption.text);
    }
}
