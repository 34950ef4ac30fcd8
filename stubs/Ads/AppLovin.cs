// Stand-in for the AppLovin SDK: interstitials are preloaded after InitializeSdk/PreloadInterstitial, a show uses one up.
using UnityEngine;

public static class AppLovin
{
    static bool interstitial, rewarded;

    static AppLovin()
    {
        Host.Resetting += () => interstitial = rewarded = false;
    }

    public static void InitializeSdk()
    {
        interstitial = true;
    }

    public static void PreloadInterstitial()
    {
        interstitial = true;
    }

    public static bool HasPreloadedInterstitial()
    {
        return interstitial;
    }

    public static void ShowInterstitial()
    {
        interstitial = false;
    }

    public static void LoadRewardedInterstitial()
    {
        // The ad is ready at once here; the AppLovin SDK first loads it over the network.
        rewarded = true;
    }

    public static bool IsIncentInterstitialReady()
    {
        return rewarded;
    }

    public static void ShowRewardedInterstitial()
    {
        rewarded = false;
    }
}
