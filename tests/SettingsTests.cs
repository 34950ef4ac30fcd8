/*
 * Checks the settings and garage controls. Choice buttons save the control and camera type, and
 * the music toggle sets the playlist volume; all three survive the next Boot. The camera-state
 * button zooms the garage camera and hides or restores the panels. The prefs buttons store bools
 * as ints, and first-time events report only once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : TestBase
{
    public override void Dispose()
    {
        // The settings buttons change these static defaults, so Dispose puts them back for the
        // next test.
        Constants.Default.controllType = Constants.ControllType.TILT;
        Constants.Default.GameCameraSettings = Constants.CameraType.NEAR;
        base.Dispose();
    }

    /// <summary>
    /// Choice makes one Image per setup and adds a T to it. Each setup then gets its component, its
    /// own image and all the other images. Example: two setups give images A and B, so the first
    /// setup gets (c, A, [B]) and the second gets (c, B, [A]).
    /// </summary>
    static T[] Choice<T>(params System.Action<T, Image, Image[]>[] setups) where T : MonoBehaviour
    {
        var images = setups.Select(s => new GameObject().AddComponent<Image>()).ToArray();
        return setups.Select((s, i) =>
        {
            var c = images[i].gameObject.AddComponent<T>();
            s(c, images[i], images.Where(o => o != images[i]).ToArray());
            return c;
        }).ToArray();
    }

    /// <summary>
    /// Alpha reads the canvas renderer's colour, not Image.color.
    /// </summary>
    static float Alpha(Image i) { return i.canvasRenderer.GetColor().a; }

    [Fact]
    public void SettingsMenuSavesControlCameraAndMusicForTheNextStart()
    {
        Play.Boot(dataPath);
        var control = Choice<SetControllOnClick>(
            (c, me, o) => { c.type = Constants.ControllType.TILT; c.me = me; c.others = o; },
            (c, me, o) => { c.type = Constants.ControllType.ARROWS; c.me = me; c.others = o; });
        var camera = Choice<SetCamera>(
            (c, me, o) => { c.type = Constants.CameraType.NEAR; c.me = me; c.others = o; },
            (c, me, o) => { c.type = Constants.CameraType.INCAR; c.me = me; c.others = o; c.needReinit = true; });
        new GameObject("CameraSettings").AddComponent<GameCameraSettings>();
        var music = new GameObject("Music").AddComponent<SetSFXOnClick>();
        music.toggle = music.gameObject.AddComponent<Toggle>();
        GameHost.Run(0.5f);
        // The chosen choice is drawn at full alpha and the other at 0.4.
        Assert.Equal(1f, Alpha(control[0].me));
        Assert.Equal(0.4f, Alpha(control[1].me), 3);
        Assert.True(music.toggle.isOn);

        control[1].Set();
        // Choosing the in-car camera puts the follow distance at -0.2.
        camera[1].Set();
        // Turning the music toggle off sets the playlist volume to 0.
        music.SetValue = false;
        GameHost.Run(0.5f);
        Assert.Equal(1f, Alpha(control[1].me));
        Assert.Equal(0.4f, Alpha(control[0].me), 3);
        Assert.Equal(Constants.ControllType.ARROWS, Constants.Default.controllType);
        Assert.Equal(-0.2f, CamSmoothFollow.instance.distance);
        Assert.Equal(0f, MasterAudio.PlaylistMasterVolume);

        // After the reboot, control and camera are stored as index 1 and the music stays muted. A
        // new toggle also reads off.
        Play.Boot(dataPath);
        Assert.Equal(1, PlayerPrefs.GetInt("control"));
        Assert.Equal(1, PlayerPrefs.GetInt("camera"));
        Assert.Equal(0f, MasterAudio.PlaylistMasterVolume);
        music = new GameObject("Music").AddComponent<SetSFXOnClick>();
        music.toggle = music.gameObject.AddComponent<Toggle>();
        GameHost.Run(0.1f);
        Assert.False(music.toggle.isOn);
    }

    /// <summary>
    /// Panel makes a Showable with its show and hide objects and a starting state.
    /// </summary>
    static Showable Panel(bool showed)
    {
        var panel = new GameObject().AddComponent<Showable>();
        panel.showGO = new GameObject();
        panel.hideGO = new GameObject();
        panel.showed = showed;
        return panel;
    }

    [Fact]
    public void CameraStateButtonZoomsTheGarageCameraInAndOutAndHidesTheShownPanelsMeanwhile()
    {
        var cam = new GameObject("GarageCamera");
        cam.tag = "MainCamera";
        var camera = cam.AddComponent<Camera>();
        // The camera starts 23 units back, and zooming out returns it to distance 23 with a field
        // of view of 24.
        cam.transform.position = new Vector3(0, 0, -23);
        var orbit = cam.AddComponent<cameraOrbitGarage>();
        orbit.target = new GameObject("GarageCar").transform;
        orbit.podiumCircle = new GameObject("Podium");
        var switcher = new GameObject("Switcher").AddComponent<GUI_CameraStateSwitcher>();
        var shown = Panel(true);
        var hidden = Panel(false);
        switcher.GuiElements = new[] { shown, hidden };
        switcher.LogoTexture = Panel(false);
        var button = new GameObject("CamState").AddComponent<CamStateButton>();
        button.switcher = switcher;
        // One short run lets the components start before the first press.
        Frames(0.1f);

        // Zooming in sets state IN, the zoomInFov field of view and an orbit distance of 15. It
        // also hides the panels that were shown and shows the logo.
        GameHost.Press(button);
        Frames(1.5f);
        Assert.Equal(GUI_CameraStateSwitcher.camState.IN, switcher.state);
        Assert.Equal(switcher.zoomInFov, camera.fieldOfView);
        Assert.Equal(15f, orbit.distance);
        Assert.False(shown.showed);
        Assert.True(switcher.LogoTexture.showed);

        // Pressing F for one step while zoomed in leaves the logo shown.
        Input.SetKey(KeyCode.F, true);
        Host.Step(0.02f);
        Input.SetKey(KeyCode.F, false);
        Assert.True(switcher.LogoTexture.showed);

        // Zooming out restores only the panel that was shown before, leaves the other hidden, and
        // hides the logo.
        GameHost.Press(button);
        Frames(1.5f);
        Assert.Equal(GUI_CameraStateSwitcher.camState.OUT, switcher.state);
        Assert.Equal(24f, camera.fieldOfView);
        Assert.Equal(23f, orbit.distance);
        Assert.True(shown.showed);
        Assert.False(hidden.showed);
        Assert.False(switcher.LogoTexture.showed);
    }

    [Fact]
    public void PrefsButtonsStoreBoolsAsIntsAndFirstTimeEventsReportOnce()
    {
        var set = new GameObject().AddComponent<SetPlayerPrefsOnClick>();
        // A false bool is stored as the int 0.
        set.prefsType = PlayerPrefsType.boolValue;
        set.prefsKey = "seenHelp";
        set.boolValue = false;
        var shown = new GameObject().AddComponent<SetActiveOnPlayerPrefs>();
        shown.key = "seenHelp";
        shown.isActive = true;
        // While the key is absent, SetActiveOnPlayerPrefs hides its object even with isActive on.
        Host.Step(0.02f);
        Assert.False(shown.gameObject.activeSelf);

        set.OnClick();
        // The default of 5 proves the key now exists, stored as 0, and an object checked after
        // that is shown.
        Assert.Equal(0, PlayerPrefs.GetInt("seenHelp", 5));
        var again = new GameObject().AddComponent<SetActiveOnPlayerPrefs>();
        again.key = "seenHelp";
        again.isActive = true;
        Host.Step(0.02f);
        Assert.True(again.gameObject.activeSelf);

        // The event list is cleared so the count below covers only these two components.
        WellalorAnalytics.Events.Clear();
        var first = new GameObject().AddComponent<FirstTimeEvent>();
        first.prefsKey = "firstGarage";
        first.eventKey = "First garage";
        Host.Step(0.02f);
        var second = new GameObject().AddComponent<FirstTimeEvent>();
        second.prefsKey = "firstGarage";
        second.eventKey = "First garage";
        // The first FirstTimeEvent reports and sets the key. The second finds the key, reports
        // nothing and hides its object.
        Host.Step(0.02f);
        Assert.Single(WellalorAnalytics.Events, e => e.Key == "First garage");
        Assert.True(first.gameObject.activeSelf);
        Assert.False(second.gameObject.activeSelf);
    }
}
