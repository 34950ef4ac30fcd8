/*
 * Tests for localization: window labels filled from the shipped table, fallback to the key and
 * argument filling in lookups, UILocalize taking its key from the label's own text, and
 * SetActiveOnLanguage swapping two objects by language. Host.Step runs one frame so that component
 * start-up code has applied before the assertions.
 */
using ObreDor;
using TMPro;
using UnityEngine;
using Xunit;

public class LocalizationTests : TestBase
{
    [Fact]
    public void WindowLabelsAreLocalizedFromTheShippedTable()
    {
        var ok = Windows.Show(WindowType.Ok);
        Host.Step(0.02f);
        // The label receives its translated text only after a frame has run.
        var label = ok.GetComponentInChildren<UILocalize>().GetComponent<TextMeshProUGUI>();
        Assert.Equal("OK", label.text);
    }

    [Fact]
    public void LookupsFallBackToTheKeyAndFormatFillsArguments()
    {
        Assert.Equal("NoSuchKey", Localization.Get("NoSuchKey"));
        Assert.Equal("Level 5 required", Localization.Format("LevelRequired", 5));
    }

    [Fact]
    public void UILocalizeUsesLabelTextAsKeyAndKeepsItForLaterEnables()
    {
        var go = new GameObject();
        var label = go.AddComponent<TextMeshProUGUI>();
        // The label's starting text, not a preset key, becomes the lookup key.
        label.text = "YesKey";
        var loc = go.AddComponent<UILocalize>();
        Host.Step(0.02f);
        Assert.Equal("Yes", label.text);
        go.SetActive(false);
        go.SetActive(true);
        // Re-enabling must not look up the translated "Yes" as a new key; the first key is kept
        // and translated again.
        Assert.Equal("YesKey", loc.key);
        Assert.Equal("Yes", label.text);

        loc.key = "";
        label.text = "";
        go.SetActive(false);
        go.SetActive(true);
        Assert.Equal("", label.text);
    }

    [Fact]
    public void SetActiveOnLanguageShowsTheOtherObjectForAnotherLanguage()
    {
        var s = new GameObject().AddComponent<SetActiveOnLanguage>();
        // The running language is not ru, so the object meant for ru is hidden and the other one
        // is shown.
        s.language = Languages.ru;
        s.activeGO = new GameObject();
        s.notActiveGO = new GameObject();
        s.notActiveGO.SetActive(false);
        Host.Step(0.02f);
        Assert.False(s.activeGO.activeSelf);
        Assert.True(s.notActiveGO.activeSelf);
    }
}
