/*
 * Checks sharing and outside links. A screenshot is saved, shown in its window and shared with the
 * store link; the mail button escapes its URL; link buttons choose by platform and by config
 * values. The link bonus pays once and a counter tracks which keys are still unset.
 */
using ObreDor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

public class SharingTests : TestBase
{
    /// <summary>
    /// The store link the share sheet must carry, both as its URL and at the end of its text.
    /// </summary>
    const string StoreLink = "http://play.google.com/store/apps/details?id=com.example.racing";

    [Fact]
    public void ScreenshotIsSavedShownInItsWindowAndSharedWithTheStoreLink()
    {
        // A main canvas and an instance of the configurator prefab are in place before the shot is
        // taken.
        new GameObject("MainCanvas").AddComponent<MainCanvasManager>();
        Object.Instantiate(Resources.Load<GameObject>("Data/Configurator"));
        new GameObject("Screenshots").AddComponent<SaveScreenshot>();
        new GameObject("ScreenshotButton").AddComponent<ButtonTakeScreenshotUI>().Take();
        // One step finishes the capture: one image is saved, a screenshot event is recorded, and
        // the share window opens with a texture 1280 wide.
        Host.Step(0.02f);

        Assert.Equal(1, NPBinding.MediaLibrary.SavedImageCount);
        Assert.Contains(WellalorAnalytics.Events, e => e.Key == "Socialization" && (string)e.Value["Screenshot"] == "success: save screenshot");
        var window = Windows.GetLastWindow();
        Assert.Equal(WindowType.ScreenshotShareWindow, window.type);
        var shot = window.GetComponent<SaveScreenshotUI>().image;
        Assert.Equal(1280, shot.texture.width);

        // Sharing passes the link, the fixed text plus the link and the same texture, excludes
        // five share options and records a share event. The window is then gone within 0.2 s.
        window.transform.Find("ShareButton").GetComponent<Button>().onClick.Invoke();
        var sheet = NPBinding.Sharing.LastSheet;
        Assert.Equal(StoreLink, sheet.URL);
        Assert.Equal("Look at my ride in Racing! " + StoreLink, sheet.Text);
        Assert.Same(shot.texture, sheet.Image);
        Assert.Equal(5, sheet.ExcludedShareOptions.Length);
        Assert.Contains(WellalorAnalytics.Events, e => e.Key == "share");
        Frames(0.2f);
        Assert.False(window);
    }

    [Fact]
    public void ScreenshotImageWidensByScreenAspect()
    {
        new GameObject().AddComponent<SaveScreenshot>();
        var size = Resources.Load<GameObject>("Windows/ScreenshotShareWindow").GetComponent<SaveScreenshotUI>().image.GetComponent<RectTransform>().sizeDelta;
        // A 1920x1080 screen widens the image by 16/9 and keeps its height. Example: a width of 90
        // in the prefab becomes 160.
        Screen.SetSize(1920, 1080);
        new GameObject().AddComponent<ButtonTakeScreenshotUI>().Take();
        Host.Step(0.02f);
        var shown = Windows.GetLastWindow().GetComponent<SaveScreenshotUI>().image.GetComponent<RectTransform>().sizeDelta;
        Assert.Equal(size.x * 16 / 9, shown.x, 2);
        Assert.Equal(size.y, shown.y);
    }

    [Fact]
    public void SupportMailIsEscapedWithSpacesAsPercent20()
    {
        new GameObject().AddComponent<SendMailButton>().OnClick();
        var url = Application.LastOpenedUrl;
        // Spaces are sent as %20 and never as +, and the body carries the escaped UID line.
        Assert.StartsWith("mailto:support@studio.example?subject=Racing%20game%20support&body=", url);
        Assert.DoesNotContain("+", url);
        Assert.Contains(WWW.EscapeURL("UID: " + PlayerInfo.UID).Replace("+", "%20"), url);
    }

    [Fact]
    public void LinksFollowThePlatformAndRemoteConfig()
    {
        var p = new GameObject().AddComponent<OpenPlatformURL>();
        p.androidUrl = "https://android.example";
        p.iosUrl = "https://ios.example";
        p.OnClick();
        // In this host the Android URL is the one opened.
        Assert.Equal("https://android.example", Application.LastOpenedUrl);
        new GameObject().AddComponent<OpenLinkPlatform>().OnClick();
        Assert.Equal("https://mobile-two.example", Application.LastOpenedUrl);

        // A key found in the config replaces the URL; a missing key leaves the OpenURL default as
        // set.
        WellalorConfig.Set("forumUrl", "https://forum.example");
        var a = new GameObject().AddComponent<GetURLFromConfig>();
        a.key = "forumUrl";
        var b = new GameObject().AddComponent<GetURLFromConfig>();
        b.key = "other";
        b.GetComponent<OpenURL>().url = "https://default.example";
        Host.Step(0.02f);
        a.SendMessage("OnClick");
        Assert.Equal("https://forum.example", Application.LastOpenedUrl);
        Assert.Equal("https://default.example", b.GetComponent<OpenURL>().url);
    }

    [Fact]
    public void OpenLinkBonusIsPaidOnceAndCounterHidesWhenAllDone()
    {
        GameHost.Boot(dataPath);
        Windows.Show(WindowType.Ok).GetComponent<Window>().Hide();
        NPBinding.NetworkConnectivity.Initialise();
        var counter = new GameObject().AddComponent<SubscribeCounter>();
        counter.counterLabel = counter.gameObject.AddComponent<TextMeshProUGUI>();
        counter.keys.Add("fbLiked");
        counter.keys.Add("vkLiked");
        var bonus = new GameObject().AddComponent<BonusForOpenLink>();
        bonus.playerPrefsKey = "fbLiked";
        bonus.doneGameObject = new GameObject();
        bonus.doneGameObject.SetActive(false);
        Host.Step(0.02f);
        // The counter shows how many of its keys are still unset, here 2.
        Assert.Equal("2", counter.counterLabel.text);

        int premium = DataModel.PlayerInfo.Premium;
        bonus.OnClick();
        // Of the two clicks only one pays, so premium rises by 2 once. It then shows the Ok
        // window, lowers the counter to 1, shows the done object and hides the button.
        bonus.OnClick();
        Frames(0.6f);
        Assert.Equal(premium + 2, (int)DataModel.PlayerInfo.Premium);
        Assert.Equal(WindowType.Ok, Windows.GetLastWindow().type);
        Assert.Equal("1", counter.counterLabel.text);
        Assert.True(bonus.doneGameObject.activeSelf);
        Assert.False(bonus.gameObject.activeSelf);

        PlayerPrefs.SetInt("vkLiked", 1);
        // When every key is set, the counter hides its own object.
        counter.UpdateCounter();
        Assert.False(counter.gameObject.activeSelf);
    }
}
