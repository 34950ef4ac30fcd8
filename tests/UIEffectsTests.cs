/*
 * Checks UI effects, each on bare objects stepped by frames. They cover the canvas fade in real
 * time with delayed content, the loader's fill flip, the alpha pulse, the jump, typed and counting
 * text, the input locker, and the text benchmark spawner.
 */
using ObreDor.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UIEffectsTests : TestBase
{
    [Fact]
    public void PopupFadesInInRealTimeThenShowsItsContentAndSpinner()
    {
        var popup = new GameObject("Popup");
        popup.SetActive(false);
        // No CanvasGroup is added here, yet one exists on the popup once it is active.
        var fade = popup.AddComponent<AlphaCanvasAppear>();
        fade.duration = 0.5f;
        var content = new GameObject("Content");
        content.SetActive(false);
        var show = popup.AddComponent<SetActiveObject>();
        show.toShow = content;
        show.delay = 0.2f;
        var spinner = new GameObject("Spinner");
        spinner.AddComponent<Image>();
        spinner.AddComponent<LoaderUI>().rotationAxis = new Vector3(0, 0, 90);
        int completed = 0;
        fade.onEffectComplete = new UnityEngine.Events.UnityEvent();
        fade.onEffectComplete.AddListener(() => completed++);

        // With time scale 0 the fade still runs on real time, while SetActiveObject waits on
        // scaled time.
        Time.timeScale = 0;
        popup.SetActive(true);
        var group = popup.GetComponent<CanvasGroup>();
        Frames(0.25f);
        Assert.InRange(group.alpha, 0.2f, 0.9f);
        Assert.False(content.activeSelf); // waits in scaled time
        Frames(0.35f);
        // By 0.6 s of real time alpha is 1 and onEffectComplete has fired once.
        Assert.Equal(1, group.alpha);
        Assert.Equal(1, completed);

        Time.timeScale = 1;
        // With time running again, the 0.2 s content delay passes and the spinner turns.
        Frames(0.25f);
        Assert.True(content.activeSelf);
        Assert.True(spinner.transform.localEulerAngles.z > 0);
    }

    [Fact]
    public void AlphaEffectHidesAtZeroAndReactivatesOnPlay()
    {
        var go = new GameObject();
        go.SetActive(false);
        var fade = go.AddComponent<AlphaCanvasAppear>();
        fade.disableOnAlphaNull = true;
        fade.playOnStart = false;
        fade.duration = 0.1f;
        go.SetActive(true); // the scene loads it; Awake hides it again
        Assert.False(go.activeSelf);

        // Play reactivates the object; PlayBack then fades it to 0 and disables it.
        fade.Play(0f);
        Assert.True(go.activeSelf);
        Frames(0.2f);
        fade.PlayBack();
        Frames(0.2f);
        Assert.False(go.activeSelf);
    }

    [Fact]
    public void LoaderFlipsFillDirectionEachHalfCycle()
    {
        var go = new GameObject();
        go.SetActive(false);
        var img = go.AddComponent<Image>();
        // With a cycle of 0.5 s, the fill direction has flipped by 0.55 s and flips back after
        // another 0.5 s.
        go.AddComponent<LoaderUI>().cycleDuration = 0.5f;
        go.SetActive(true);
        Assert.True(img.fillClockwise);
        Frames(0.55f);
        Assert.False(img.fillClockwise);
        Frames(0.5f);
        Assert.True(img.fillClockwise);
    }

    [Fact]
    public void AlphaPulseLoopsUntilDisabled()
    {
        var go = new GameObject();
        go.SetActive(false);
        var pulse = go.AddComponent<UISprite_AlphaPulse>();
        pulse.img = go.AddComponent<Image>();
        pulse.img.color = new Color(1, 0, 0, 1);
        go.SetActive(true);
        // The pulse starts at alpha 0 on enable, reaches 1 by 0.25 s and is at 1 again at 1.05 s.
        // Disabling it freezes alpha and leaves red untouched.
        Assert.Equal(0, pulse.img.color.a);
        Frames(0.25f);
        Assert.Equal(1, pulse.img.color.a);
        Frames(0.8f);
        Assert.Equal(1, pulse.img.color.a);
        Frames(0.2f);
        go.SetActive(false);
        float a = pulse.img.color.a;
        Frames(1f);
        Assert.Equal(a, pulse.img.color.a);
        Assert.Equal(1, pulse.img.color.r);
    }

    [Fact]
    public void JumpEndsAtRestAndARepeatSnapsBackFirst()
    {
        var jump = new GameObject().AddComponent<UI_Jump>();
        jump.transform.localPosition = new Vector3(0, 10, 0);
        // A second JumpOne during a jump first snaps back to the start, so the jump ends where it
        // began.
        jump.JumpOne();
        Frames(0.3f);
        Assert.NotEqual(10f, jump.transform.localPosition.y);
        jump.JumpOne();
        Frames(0.8f);
        Assert.Equal(new Vector3(0, 10, 0), jump.transform.localPosition);
    }

    [Fact]
    public void TextEffectsTypeAndCount()
    {
        var text = new GameObject().AddComponent<Text>();
        AutoText.TypeText(text, "GO!!", 0.4f);
        // After the first step one letter shows, and all four show by 0.5 s for a 0.4 s typing
        // time.
        Host.Step(0.01f);
        Assert.Equal("G", text.text);
        Frames(0.5f);
        Assert.Equal("GO!!", text.text);

        var go = new GameObject();
        go.SetActive(false);
        var counter = go.AddComponent<TypewriterAppear>();
        counter.playOnStart = false;
        counter.duration = 0.5f;
        go.SetActive(true);
        // The counter counts up to 250 within its 0.5 s and adds the prefix and suffix.
        counter.Play("+", " km", 250);
        Frames(0.6f);
        Assert.Equal("+250 km", go.GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void InputLockerLocksOnlyWhilePressStartedOverIt()
    {
        var l = new GameObject().AddComponent<UIInputLocker>();
        // The lock holds only for a press that began over the locker: leaving keeps it, release
        // ends it, and a press after leaving does not lock.
        l.OnPointerEnter(null);
        l.OnPointerDown(null);
        Assert.True(UIInputLocker.isLocked());
        l.OnPointerExit(null);
        Assert.True(UIInputLocker.isLocked());
        l.OnPointerUp(null);
        Assert.False(UIInputLocker.isLocked());
        l.OnPointerDown(null);
        Assert.False(UIInputLocker.isLocked());
    }

    [Fact]
    public void Benchmark03SpawnsTheTextObjects()
    {
        var b = new GameObject().AddComponent<TMPro.Examples.Benchmark03>();
        // The default spawn type makes TextMeshPro objects, and SpawnType 1 makes legacy TextMesh
        // objects with the given font.
        b.NumberOfNPC = 5;
        var legacy = new GameObject().AddComponent<TMPro.Examples.Benchmark03>();
        legacy.SpawnType = 1;
        legacy.NumberOfNPC = 3;
        legacy.TheFont = Resources.Load<Font>("Fonts/Legacy");
        Host.Step(0.02f);
        Assert.Equal(5, Object.FindObjectsOfType<TextMeshPro>().Length);
        Assert.Equal(3, Object.FindObjectsOfType<TextMesh>().Length);
    }
}
