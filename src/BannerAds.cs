/*
 * Keeps a bottom banner ad on the loading and start-menu scenes and removes it elsewhere,
 * re-checking after every level load since the object survives scene changes. The banners sit in
 * static fields, so every caller of ShowAd, HideAd or ShowBannerWithChecks shares them. ShowAd
 * builds a banner only when none exists and the player has not paid or is flagged a cheater.
 * HideAd destroys and nulls it so the next ShowAd starts fresh.
 */
using UnityEngine;

public class BannerAds : MonoBehaviour
{
    static GoogleMobileAds.Api.BannerView staticBanner, currentBanner;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnLevelWasLoaded(int level)
    {
        ShowBannerWithChecks();
    }

    public static void ShowBannerWithChecks()
    {
        // Names must match exactly; any other scene hides the banner.
        if (Application.loadedLevelName == "Loading" ||
            Application.loadedLevelName == "_StartScene" ||
            Application.loadedLevelName == "StartMenu")
        {
            ShowAd();
        }
        else
        {
            HideAd();
        }
    }

    void Start()
    {
    }

    static void HideStaticBanner()
    {
        if (staticBanner == null)
            return;

        staticBanner.Hide();
        staticBanner.Destroy();
        staticBanner = null;
    }

    void ShowStaticBanner()
    {
        staticBanner = new GoogleMobileAds.Api.BannerView(Configurator.Instance.PlatformConfiguration.admobBannerID,
            GoogleMobileAds.Api.AdSize.Banner,
            GoogleMobileAds.Api.AdPosition.Bottom);
        var request = new GoogleMobileAds.Api.AdRequest.Builder().Build();

        staticBanner.LoadAd(request);
    }

    public static void ShowAd()
    {
        if (DataModel.PlayerInfo.PaidOnce && !DataModel.PlayerInfo.IsCheater)
            return;
        if (currentBanner != null)
            return;
        currentBanner = new GoogleMobileAds.Api.BannerView(Configurator.Instance.PlatformConfiguration.admobBannerID,
               GoogleMobileAds.Api.AdSize.Banner,
               GoogleMobileAds.Api.AdPosition.Bottom);
        var request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        currentBanner.LoadAd(request);
    }

    public static void HideAd()
    {
        if (currentBanner == null)
            return;
        currentBanner.Hide();
        currentBanner.Destroy();
        currentBanner = null;
        // Reached only when a current banner existed, because of the early return above.
        HideStaticBanner();
    }
}
