/*
 * Pause tests run a real race started through Play and check how Escape, focus loss, the pause
 * window's buttons and scene loads change the race status, PauseManager and Time.timeScale.
 * ExitFromPause is the shared exit path: it opens the pause window, presses its exit button, and
 * waits for the scene the race returns to.
 */
using ObreDor;
using UnityEngine;
using Xunit;

public class PauseTests : TestBase
{
    [Fact]
    public void EscapePausesTheRaceAndTimeAndResumeGoesOn()
    {
        Play.Boot(dataPath);
        var race = Play.StartRace();
        GameHost.Run(1f);
        Escape();
        Assert.Equal(RaceState.Paused, race.Status);
        Assert.True(PauseManager.isPaused());
        // A time scale of 0 is what freezes the race, so the distance stays the same during the
        // next second of frames.
        Assert.Equal(0f, Time.timeScale);
        var window = Windows.GetLastWindow();
        Assert.Equal(WindowType.PauseGame, window.type);
        // Losing focus while paused keeps the race paused.
        Application.SendFocus(false);
        Assert.Equal(RaceState.Paused, race.Status);
        Assert.True(PauseManager.isPaused());
        float distance = race.Distance;
        GameHost.Run(1f);
        Assert.Equal(distance, (float)race.Distance);

        // Unpause restores Playing and a time scale of 1, and closes the window.
        GameHost.Press(window.GetComponentInChildren<Unpause>());
        Assert.Equal(RaceState.Playing, race.Status);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Windows.GetLastWindow());
        GameHost.Run(1f);
        Assert.True(race.Distance > distance);
    }

    static void ExitFromPause(string lands)
    {
        Escape();
        // The pause window needs a short run before it is the last window.
        GameHost.Run(0.1f);
        var window = Windows.GetLastWindow();
        Assert.Equal(WindowType.PauseGame, window.type);
        // The race is taken before the exit so its status can be checked once it is no longer
        // current.
        var race = DataModel.RaceManager.CurrentRace;
        GameHost.Press(window.GetComponentInChildren<ExitRaceButton>());
        Assert.Equal(RaceState.Aborted, race.Status);
        Assert.True(GameHost.RunUntil(() => Application.loadedLevelName == lands, 2f));
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Windows.GetLastWindow());
    }

    [Fact]
    public void ExitRaceLeavesAMissionRaceForTheLobbyAndAFreeRaceForTheCarShop()
    {
        Play.Boot(dataPath);
        Play.StartRace();
        ExitFromPause(Constants.Scenes.LOBBY);

        Loading.LoadScene(Constants.Scenes.CAR_SHOP);
        Assert.True(GameHost.RunUntil(() => Application.loadedLevelName == Constants.Scenes.CAR_SHOP, 10f));
        // A start button with a scene but no mission makes a free ride, which exits back to the
        // car shop instead of the lobby.
        var free = new GameObject("FreeRide").AddComponent<StartRaceButton>();
        free.scene = Constants.Scenes.CITY_DAY;
        Play.StartRace(free);
        ExitFromPause(Constants.Scenes.CAR_SHOP);
    }

    [Fact]
    public void FocusLossPausesOnlyARunningRaceAndASceneLoadClearsPause()
    {
        Play.Boot(dataPath);
        var race = Play.StartRace();
        // Focus loss pauses without opening a window, so the next Escape resumes the race instead
        // of showing the pause window.
        Application.SendFocus(false);
        Assert.Equal(RaceState.Paused, race.Status);
        Escape();
        Assert.Equal(RaceState.Playing, race.Status);
        Assert.Null(Windows.GetLastWindow());

        Play.CrashUntilOver();
        // Once the race is killed, Escape no longer pauses it.
        Escape();
        Assert.Equal(RaceState.Killed, race.Status);
        Assert.False(PauseManager.isPaused());

        Time.timeScale = 0.5f;
        // Pausing saves the current scale of 0.5 and unpausing restores it, rather than forcing 1.
        PauseManager.setPause(true);
        PauseManager.setPause(false);
        Assert.Equal(0.5f, Time.timeScale);
        PauseManager.setPause(true);
        // A scene load while paused clears the pause and resets the time scale to 1.
        Loading.LoadScene(Constants.Scenes.LOBBY);
        GameHost.Run(0.1f);
        Assert.False(PauseManager.isPaused());
        Assert.Equal(1f, Time.timeScale);
    }
}
