/*
 * Race tests, with Play as the shared driver: Boot starts the game and lets it settle, StartRace
 * goes from a lobby pick through the booster window until the player car is active, CrashUntilOver
 * feeds collisions until game over, and Finish returns the finish window. RaceTests uses it to run
 * whole mission races, and it also builds Race objects directly to check scoring, pausing,
 * killing, abort payouts and best-result bookkeeping through DataModel.RaceManager.
 */
using System.Linq;
using ObreDor;
using UnityEngine;
using Xunit;

/// <summary>The game booted as the start boots it, and a race begun from the lobby's own buttons.</summary>
public static class Play
{
    public static void Boot(string dataPath)
    {
        GameHost.Boot(dataPath);
        // 0.2 s lets the booted scene finish its start-up before any lookups.
        GameHost.Run(0.2f);
    }

    /// <summary>The mission's pick, then the one start button that the lobby shows for it.</summary>
    public static Race StartRace(int mission = 0)
    {
        var lobby = InstancePool.Get<LobbyMap>();
        lobby.picks[mission].OnPointerClick(null);
        // Single fails if both start buttons or neither are shown.
        var start = new[] { lobby.raceEasyButton, lobby.raceDifficultButton }.Single(b => b.activeSelf);
        return StartRace(start.GetComponent<StartRaceButton>());
    }

    /// <summary>A start button, the booster window's start button, then frames until the start lights let the car go.</summary>
    public static Race StartRace(StartRaceButton start)
    {
        GameHost.Press(start);
        var booster = Windows.GetLastWindow();
        Assert.Equal(WindowType.Booster, booster.type);
        GameHost.Press(booster.GetComponentInChildren<SimpleStartRaceButton>());
        // The race is current once the player control is active, within a limit of 15 s.
        Assert.True(GameHost.RunUntil(() => PlayerControl.instance != null && PlayerControl.instance.isActive, 15f));
        return DataModel.RaceManager.CurrentRace;
    }

    /// <summary>Contacts between the car and a body until the race is over, as the physics engine reports them.</summary>
    public static void CrashUntilOver()
    {
        var manager = GamePlayManager.instance;
        // At most 300 contacts, one every 1/30 s or ten seconds of game time, so a race that never
        // ends fails the assertion instead of looping.
        for (int i = 0; i < 300 && !manager.IsGameOver(); i++)
        {
            GameHost.Crash(PlayerControl.instance.gameObject, manager.gameObject);
            GameHost.Run(1f / 30f);
        }
        Assert.True(manager.IsGameOver());
    }

    public static FinishWindowManager Finish()
    {
        var w = Windows.GetLastWindow();
        Assert.Equal(WindowType.FinishGame, w.type);
        return w.GetComponent<FinishWindowManager>();
    }
}

public class RaceTests : TestBase
{
    [Fact]
    public void MissionRaceFromLobbyReachesItsDistanceAndPaysGoldAndPrize()
    {
        Play.Boot(dataPath);
        int gold = DataModel.PlayerInfo.Gold;
        Assert.True(InstancePool.Get<LobbyMap>().raceEasyButton.activeSelf);
        var race = Play.StartRace();
        // Mission 0 is a 5-unit race.
        Assert.Equal(5f, race.raceDistance);
        Assert.Same(race, DataModel.RaceManager.CurrentRace);

        Assert.True(GameHost.RunUntil(() => race.IsFinished, 80f, 0.1f));
        // The elapsed time is taken at the moment the finish is seen, and the extra 4.5 s lets the
        // finish window appear.
        float elapsed = race.RaceTimer.ElapsedTime;
        GameHost.Run(4.5f);

        var finish = Play.Finish();
        Assert.Equal(Localization.Get("WinKey"), finish.caption.text);
        Assert.True(race.Distance > 5f);
        Assert.True(race.Gold > 0);
        // The final balance is the starting gold plus the race gold plus the 1500 mission prize.
        Assert.Equal(gold + race.Gold + 1500, (int)DataModel.PlayerInfo.Gold);
        Assert.Equal("1500", finish.missionMoney.text);
        Assert.Equal(((int)race.Gold).ToString(), finish.finalCashValue.text);
        Assert.Equal(1, CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("currentMission", 0));
        // The stored record may sit up to 0.2 s below the elapsed time read here, because the 0.1
        // s steps can pass the finish before the check sees it.
        Assert.InRange(StartRaceButton.missionData.Record, elapsed - 0.2f, elapsed);

        GameHost.Press(finish.GetComponentInChildren<LoadLevelOnClick>());
        Assert.True(GameHost.RunUntil(() => InstancePool.Get<LobbyMap>() != null, 10f));
        var lobby = InstancePool.Get<LobbyMap>();
        // After a win, the next mission's pick becomes current and offers only the difficult start
        // and store buttons.
        Assert.Same(lobby.picks[1], lobby.currentPick);
        Assert.True(lobby.raceDifficultButton.activeSelf);
        Assert.True(lobby.GoStoreButton.activeSelf);
        Assert.False(lobby.raceEasyButton.activeSelf);
    }

    [Fact]
    public void ScoringCountsOnlyWhilePlayingAndGoldTakesBoosterAndCarBonus()
    {
        // Multiplying the Money and Scores boosters is what doubles Gold and PointsWithBonus.
        Race.raceCombos = new RaceCombos();
        Race.raceCombos.Multiply(BoosterType.Money);
        Race.raceCombos.Multiply(BoosterType.Scores);
        // An ItemBonus of 10 raises gold by a factor of 1.1.
        var race = new Race(new CarBuyableItem { ItemBonus = 10 });

        race.RegisterNearMiss(1);
        // A combo of 1 gives 5 money and 25 points; a combo of 3 then adds 11 money and 55 points.
        Assert.Equal(5, (int)race.NearMissMoney);
        Assert.Equal(25f, (float)race.Points);
        race.RegisterNearMiss(3);
        Assert.Equal(16, (int)race.NearMissMoney);
        Assert.Equal(80f, (float)race.Points);
        race.RegisterNearMiss(2);
        // A lower combo after 3 leaves maxCombo at 3, while nearMissCombos counts all three
        // events.
        Assert.Equal(3, (int)race.maxCombo);
        Assert.Equal(3, (int)race.nearMissCombos);

        race.AddDistance(3.27f);
        Assert.Equal(65, (int)race.DistanceMoney);
        race.AddTimeOnLane(1.8f);
        Assert.Equal(18, (int)race.TimeOnLaneMoney);
        Assert.Equal(25 + 65 + 18 + 135, (int)race.pureGold);
        // Gold is the 243 pure gold doubled by the Money booster and raised by the car's 1.1:
        // (int)(243 × 2 × 1.1f).
        Assert.Equal((int)(243 * 2 * 1.1f), (int)race.Gold);
        Assert.Equal((float)race.Points * 2, (float)race.PointsWithBonus);

        // While paused, the race ignores distance, near misses and health changes, so Health stays
        // at 100.
        race.Pause(true);
        race.AddDistance(1f);
        race.RegisterNearMiss(1);
        race.Health = 1;
        Assert.Equal(3.27f, (float)race.Distance, 3);
        Assert.Equal(3, (int)race.nearMissCombos);
        Assert.Equal(100f, race.Health);
        race.Pause(false);
        // A killed race is not finished and still accumulates distance, reaching 4.27; after
        // Finish, distance stops changing.
        race.Kill();
        Assert.False(race.IsFinished);
        race.AddDistance(1f);
        Assert.Equal(4.27f, (float)race.Distance, 3);
        race.Finish();
        race.AddDistance(1f);
        Assert.Equal(4.27f, (float)race.Distance, 3);
    }

    [Fact]
    public void AbortRacePaysOnceAndBestStatsKeepEachBestOnItsOwn()
    {
        Play.Boot(dataPath);
        var manager = DataModel.RaceManager;
        Race.raceCombos = new RaceCombos();
        var first = manager.StartRace();
        first.AddDistance(2f);
        // Starting a second race finishes the first, paying 40 for its 2 units on top of the 500
        // starting gold.
        var second = manager.StartRace();
        Assert.True(first.IsFinished);
        Assert.Equal(500 + 40, (int)DataModel.PlayerInfo.Gold);
        Assert.Equal(2f, (float)manager.BestResultForMap(first.Id).distance);

        second.AddDistance(1f);
        second.RegisterNearMiss(4);
        Assert.Same(second, manager.AbortRace());
        // A second abort pays nothing more.
        manager.AbortRace();
        Assert.Equal(540 + (int)second.Gold, (int)DataModel.PlayerInfo.Gold);
        var best = manager.BestResultForMap(second.Id);
        // The best distance stays at the first race's 2, while coins and points come from the
        // second race, so each stat is kept on its own.
        Assert.Equal(2f, (float)best.distance);
        Assert.Equal((int)second.NearMissMoney, (int)best.coins);
        Assert.Equal((float)second.PointsWithBonus, (float)best.points);
        // UpdateStats returns false when no stat improves.
        Assert.False(best.UpdateStats(second));
    }

    [Fact]
    public void TimeRunningOutEndsTheRaceWithoutARevive()
    {
        Play.Boot(dataPath);
        int gold = DataModel.PlayerInfo.Gold;
        var race = Play.StartRace();
        // Restarting the timer with 1 s makes time run out within the 1.5 s that follows.
        race.RaceTimer.StartTimer(1f);
        GameHost.Run(1.5f);

        Assert.Equal(RaceState.Finished, race.Status);
        // A time-out offers no gold revive, shows the crashed caption, pays only the race gold and
        // leaves mission progress at 0.
        Assert.False(ReviveManager.Instance.reviveGoldGO.gameObject.activeSelf);
        Assert.Equal(Localization.Get("CrashedKey"), Play.Finish().caption.text);
        Assert.False(Play.Finish().passedGO.activeSelf);
        Assert.Equal(gold + race.Gold, (int)DataModel.PlayerInfo.Gold);
        Assert.Equal(0, CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("currentMission", 0));
    }
}
