/*
 * Checks the window stack and the components that open, hide or time out windows and slide panels,
 * advancing the game with Host.Step and Frames.
 */
using ObreDor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WindowsTests : TestBase
{
    [Fact]
    public void MenuOpensWindowsOnClickAndEscapeClosesThemThenAsksToExit()
    {
        var canvas = new GameObject("MainCanvas").AddComponent<MainCanvasManager>();
        new GameObject("Back").AddComponent<MainMenuBackButton>();
        var help = new GameObject("Help").AddComponent<ShowLocalizedOneButtonWindow>();
        help.captionLocalization = "PrizeCaptionKey";
        help.textLocalization = "NoSuchKey";
        // One step lets the new components start before the click.
        Host.Step(0.02f);

        help.SendMessage("OnClick");
        var ok = Windows.GetLastWindow();
        Assert.Equal(WindowType.Ok, ok.type);
        Assert.Same(canvas.transform, ok.transform.parent);
        var view = ok.GetComponent<OneButtonWindow>();
        Assert.Equal(Localization.Get("PrizeCaptionKey"), view.caption.text);
        // The caption key resolves through Localization, while an unknown text key is shown as the
        // key itself.
        Assert.Equal("NoSuchKey", view.text.text);

        Escape();
        Assert.Null(Windows.GetLastWindow());
        // Unity objects compare false once destroyed, so this proves Escape destroyed the window,
        // not just unstacked it.
        Assert.False(ok);

        Escape();
        // With no window left, Escape opens the Exit prompt instead.
        Assert.Equal(WindowType.Exit, Windows.GetLastWindow().type);
    }

    [Fact]
    public void StackKeepsNewestLastAndHideWithDelayWaitsInRealTimeEvenPaused()
    {
        var a = Windows.Show(WindowType.Ok);
        var b = Windows.Show(WindowType.Loading);
        Assert.Equal(2, Windows.GetCountCreated());
        Assert.Same(b, Windows.GetLastWindow());

        // With time paused, the 0.5 s delay below still runs out between 0.3 s and 0.7 s of
        // frames, so it counts real time.
        Time.timeScale = 0;
        var hider = new GameObject().AddComponent<HideLastWindow>();
        hider.delay = 0.5f;
        hider.SendMessage("OnClick");
        Frames(0.3f);
        Assert.Same(b, Windows.GetLastWindow());
        Frames(0.4f);
        Assert.Same(a, Windows.GetLastWindow());

        Object.Destroy(a.gameObject);
        // Destroy takes effect at the end of a frame, so a step is needed before the count drops;
        // reaching 0 also shows b was already gone.
        Host.Step(0.02f);
        Assert.Equal(0, Windows.GetCountCreated());
    }

    [Fact]
    public void TwoButtonWindowClosesBeforeItsActionAndTakesNullActions()
    {
        int yes = 0;
        // The yes action asserts an empty stack, proving the window is closed before the action
        // runs.
        TwoButtonWindow.Show("c", "t", "Y", "N", () => { yes++; Assert.Equal(0, Windows.GetCountCreated()); }, null, WindowType.OkCancel);
        var w = Windows.GetLastWindow();
        Assert.Equal("Y", w.GetComponent<TwoButtonWindow>().yesLabel.text);
        w.transform.Find("YesButton").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, yes);

        TwoButtonWindow.Show("c", "t", "Y", "N", null, null, WindowType.OkCancel);
        // OnNo with a null action still closes the window.
        Windows.GetLastWindow().GetComponent<TwoButtonWindow>().OnNo();
        Assert.Equal(0, Windows.GetCountCreated());
    }

    [Fact]
    public void LoadingWindowIsSingleAndHideWithoutShowDoesNothing()
    {
        // Hide with nothing shown is harmless, and a second Show reuses the existing loading
        // window.
        LoadingWindow.Hide();
        LoadingWindow.Show();
        LoadingWindow.Show();
        Assert.Equal(1, Windows.GetCountCreated());
        LoadingWindow.Hide();
        Assert.Equal(0, Windows.GetCountCreated());
    }

    [Fact]
    public void ShowWindowOnlyOnceShowsOnFirstStartOnly()
    {
        // Two instances share one prefs key; only the first shows a window and logs the "tutorial"
        // event.
        for (int run = 0; run < 2; run++)
        {
            var once = new GameObject().AddComponent<ShowWindowOnlyOnce>();
            once.window = WindowType.Ok;
            once.prefsKey = "tutorialShown";
            once.eventKey = "tutorial";
            Host.Step(0.02f);
        }
        Assert.Equal(1, Windows.GetCountCreated());
        Assert.Single(WellalorAnalytics.Events, e => e.Key == "tutorial");
    }

    [Fact]
    public void DestroyWindowTimedBlocksAtOnceAndDestroysAfterItsTime()
    {
        var go = new GameObject();
        var d = go.AddComponent<DestroyWindowTimed>();
        d.canvas = go.AddComponent<Canvas>();
        d.raycaster = go.AddComponent<GraphicRaycaster>();
        // After one step the canvas and raycaster are already off, blocking input at once.
        Host.Step(0.02f);
        Assert.False(d.canvas.enabled);
        Assert.False(d.raycaster.enabled);
        Frames(0.9f);
        Assert.True(go);
        Frames(0.2f);
        // The object survives 0.9 s and is gone by 1.1 s, so its lifetime falls between them.
        Assert.False(go);
    }

    static Showable Panel(bool disableOnHide)
    {
        var s = new GameObject().AddComponent<Showable>();
        s.showGO = new GameObject("show");
        s.hideGO = new GameObject("hide");
        s.hideGO.transform.localPosition = new Vector3(0, -500, 0);
        s.disableOnHide = disableOnHide;
        Host.Step(0.02f);
        return s;
    }

    [Fact]
    public void ShowableSlidesAndDeactivatesOnlyWhenHideCompletes()
    {
        var s = Panel(true);
        // Hide clears showed at once, but the object stays active until the slide ends.
        s.Hide();
        Assert.False(s.showed);
        Frames(0.1f);
        Assert.True(s.gameObject.activeSelf);
        Frames(0.3f);
        Assert.Equal(-500, s.transform.localPosition.y, 2);
        // Only after the slide reaches -500 does disableOnHide deactivate the object.
        Assert.False(s.gameObject.activeSelf);

        // Show reactivates the object first so the slide is visible.
        s.Show();
        Assert.True(s.gameObject.activeSelf);
        s.Switch(); // reverses mid-slide; the killed show never finishes
        Frames(0.5f);
        Assert.Equal(-500, s.transform.localPosition.y, 2);

        s.horizontal = s.vertical = false;
        s.showGO.transform.localPosition = new Vector3(7, 9, 0);
        s.HideImmediate();
        s.Show();
        Frames(0.5f);
        // The end position (0, 9, 0) shows y followed the show target while x stayed at 0.
        Assert.Equal(new Vector3(0, 9, 0), s.transform.localPosition);
    }

    [Fact]
    public void GarageBackClosesOpenPanelsFirstThenLoadsScene()
    {
        var panel = Panel(false);
        var back = new GameObject().AddComponent<GarageBackButton>();
        back.toHide = new[] { panel };
        back.toShow = new Showable[0];
        back.sceneToLoadIfAllIsHidden = "Lobby";
        Host.Step(0.02f);

        // The first click only hides the still-shown panel and loads nothing.
        back.Click();
        Assert.False(panel.showed);
        Assert.NotEqual("Lobby", Application.loadedLevelName);
        back.Click();
        // The second click finds everything hidden and loads the scene, which shows after a frame.
        Frames(0.1f);
        Assert.Equal("Lobby", Application.loadedLevelName);
    }

    [Fact]
    public void ShowHideButtonDoesNothingWithEmptyToShow()
    {
        var panel = Panel(false);
        var b = new GameObject().AddComponent<ShowHideButton>();
        b.toHide = new[] { panel };
        b.toShow = new Showable[0];
        // An empty toShow makes the click do nothing, so the panel stays shown.
        b._Click();
        Assert.True(panel.showed);
        b.toShow = new[] { Panel(false) };
        b._Click();
        Assert.False(panel.showed);
    }

    [Fact]
    public void AchievementWindowKeepsOldTextsOnEmptyArgsAndHidesAfterThreeSeconds()
    {
        var go = new GameObject();
        var w = go.AddComponent<AchievementWindow>();
        w.achievementShowable = Panel(false);
        w.titleLabel = go.AddComponent<TextMeshProUGUI>();
        w.descriptionLabel = new GameObject().AddComponent<TextMeshProUGUI>();
        w.ShowAchievement("First", "Drive 1 km");
        // Null or empty arguments keep the earlier texts.
        w.ShowAchievement(null, "");
        Assert.Equal("First", w.titleLabel.text);
        Assert.Equal("Drive 1 km", w.descriptionLabel.text);
        Frames(2.5f);
        Assert.True(w.achievementShowable.showed);
        Frames(1f);
        // The panel is still shown at 2.5 s and hidden by 3.5 s.
        Assert.False(w.achievementShowable.showed);
    }
}
