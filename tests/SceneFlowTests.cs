/*
 * Follows scene changes and timed sequences. A load button goes through the loading scene; the
 * restart and quit helpers fill in a level name; the tutorial switcher chooses a tutorial race or
 * the game from a stored flag. The last test steps the start lights from a TimeEvent, so it needs
 * no boot.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneFlowTests : TestBase
{
    /// <summary>
    /// missionData and tutorialScene are static, so they are reset here before they can leak into
    /// the next test.
    /// </summary>
    public override void Dispose()
    {
        StartRaceButton.missionData = null;
        GamePlayManager.tutorialScene = false;
        base.Dispose();
    }

    [Fact]
    public void LoadButtonGoesThroughTheLoadingSceneToItsTarget()
    {
        Play.Boot(dataPath);
        var load = new GameObject("ToShop").AddComponent<LoadLevelOnClick>();
        load.levelName = Constants.Scenes.CAR_SHOP;
        load.useLoadingScreen = true;
        // With a 0.5 s delay the lobby is still loaded at 0.3 s and the loading scene shows by 0.6
        // s. The shop then follows within 3 s.
        load.delay = 0.5f;
        GameHost.Press(load);
        GameHost.Run(0.3f);
        Assert.Equal(Constants.Scenes.LOBBY, Application.loadedLevelName);
        GameHost.Run(0.3f);
        Assert.Equal(Constants.Scenes.LOADING, Application.loadedLevelName);
        Assert.True(GameHost.RunUntil(() => Application.loadedLevelName == Constants.Scenes.CAR_SHOP, 3f));

        var restart = new GameObject().AddComponent<LoadLevelOnClick>();
        restart.gameObject.AddComponent<RestartLevelName>();
        var quit = new GameObject().AddComponent<LoadLevelOnClick>();
        quit.gameObject.AddComponent<QuitLevelName>();
        StartRaceButton.missionData = new MissionData();
        var empty = new GameObject().AddComponent<LoadLevelOnClick>();
        // One frame lets the helpers fill levelName: restart takes the current shop scene, and
        // quit gives "Lobby" while missionData is set.
        GameHost.Run(0.1f);
        Assert.Equal(Constants.Scenes.CAR_SHOP, restart.levelName);
        Assert.Equal("Lobby", quit.levelName);
        // A button with no level name set leaves the shop loaded.
        GameHost.Press(empty);
        GameHost.Run(2f);
        Assert.Equal(Constants.Scenes.CAR_SHOP, Application.loadedLevelName);
    }

    [Fact]
    public void FirstRunStartsTheTutorialRaceWhoseCrashSkipsTheReviveUntilTutorialIsDone()
    {
        Play.Boot(dataPath);
        int tutorials = 0, games = 0;
        var first = new GameObject().AddComponent<TutorialLoadSwitcher>();
        // The switcher only raises onTutorial, and this listener does the actual scene load.
        first.onTutorial.AddListener(() => { tutorials++; Loading.LoadScene(Constants.Scenes.CITY_DAY); });
        first.onGame.AddListener(() => games++);
        // With the tutorial not done, the switcher raises onTutorial once, never onGame, and sets
        // tutorialScene.
        GameHost.Run(0.1f);
        Assert.Equal(1, tutorials);
        Assert.True(GamePlayManager.tutorialScene);
        Assert.True(GameHost.RunUntil(() => PlayerControl.instance != null && PlayerControl.instance.isActive, 15f));
        // Back traffic stays off in the tutorial race.
        Assert.False(InstancePool.Get<TrafficGenerator>().backTrafficEnabled);

        bool over = false;
        GamePlayManager.instance.onTutorialGameOver.AddListener(() => over = true);
        // A crash in the tutorial raises onTutorialGameOver, clears tutorialScene and shows no
        // gold revive.
        Play.CrashUntilOver();
        Assert.True(over);
        Assert.False(GamePlayManager.tutorialScene);
        Assert.False(ReviveManager.Instance.reviveGoldGO.gameObject.activeSelf);

        var switcher = new GameObject().AddComponent<TutorialSwitcher>();
        // Once SetTutorialCompleted has run, a new switcher raises onGame and the tutorial count
        // stays at 1.
        switcher.SetTutorialCompleted();
        var next = new GameObject().AddComponent<TutorialLoadSwitcher>();
        next.onGame.AddListener(() => games++);
        GameHost.Run(0.1f);
        Assert.Equal(1, games);
        Assert.Equal(1, tutorials);
    }

    [Fact]
    public void StartLightsComeOnOneAfterAnotherAndGoGreenAfterTheTimer()
    {
        var go = new GameObject("Lights");
        var lights = go.AddComponent<TrafficLightLogic>();
        lights.audio = go.AddComponent<AudioSource>();
        lights.lights = new[] { new GameObject().AddComponent<Image>(), new GameObject().AddComponent<Image>(), new GameObject().AddComponent<Image>() };
        foreach (var l in lights.lights) l.gameObject.SetActive(false);
        int done = 0;
        lights.onComplete.AddListener(() => done++);
        var timer = go.AddComponent<TimeEvent>();
        timer.delay = 0.5f;
        // After 0.5 s the TimeEvent starts the lights.
        timer.onComplete.AddListener(lights.Play);
        MasterAudio.MasterVolumeLevel = 0;

        // Elapsed times: the first light is on by 2.6 s, the second by 3.6 s, and the third, the
        // green colour and onComplete by 4.6 s. Two more seconds show that onComplete fires only
        // once.
        Frames(2.6f);
        Assert.True(lights.lights[0].gameObject.activeSelf);
        Assert.False(lights.lights[1].gameObject.activeSelf);
        Assert.False(lights.audio.isPlaying);
        Frames(1f);
        Assert.True(lights.lights[1].gameObject.activeSelf);
        Assert.Equal(0, done);
        Frames(1f);
        Assert.Equal(1, done);
        Assert.True(lights.lights[2].gameObject.activeSelf);
        Assert.Equal(Color.green, lights.lights[0].color);
        Frames(2f);
        Assert.Equal(1, done);

        var stopped = new GameObject().AddComponent<TimeEvent>();
        stopped.onComplete.AddListener(() => done++);
        Host.Step(0.1f);
        // A TimeEvent disabled 0.1 s after it starts never raises onComplete.
        stopped.enabled = false;
        Frames(2f);
        Assert.Equal(1, done);
    }
}
