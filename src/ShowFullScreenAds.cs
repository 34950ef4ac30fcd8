/*
 * Decides when to show a full-screen interstitial. Cheaters get one on every call and players who
 * paid none. Others get one every Nth call, where N is the fullscreenbanner_garage setting
 * (default 5). Each Start of this component counts as a call.
 */
using UnityEngine;

public class ShowFullScreenAds : MonoBehaviour
{
	static int showCount = 0;

	void Start ()
    {
        ShowAdsOnCount();
    }

	public static void ShowAdsOnCount ()
    {
		if (DataModel.PlayerInfo.IsCheater)
			LoadFullScreen(true);
		else if (!DataModel.PlayerInfo.PaidOnce)
		{
            // With N 5 the counter goes 1,2,3,4,0, so the fifth call shows an ad; the static
            // counter carries across scenes, and an N of 0 would throw on the modulo.
            showCount = (showCount + 1) % WellalorConfig.Get<int>("fullscreenbanner_garage", 5);
            if (showCount == 0)
                LoadFullScreen();
        }
    }

    public static void LoadFullScreen(bool force = false)
    {
		if (DataModel.PlayerInfo.PaidOnce && !force)
			return;

        // On Android, with a preloaded partner interstitial and the ApplovinInterstitialActivated
        // flag on, that interstitial is shown and reported instead of the default manager.
        if (UnityExtensions.platform == RuntimePlatform.Android &&
            AppLovin.HasPreloadedInterstitial() &&
			WellalorConfig.Get<bool>("ApplovinInterstitialActivated", false))
        {
            AppLovin.ShowInterstitial();
            WellalorAnalytics.Report("partner interstitial");
            return;
        }

        InterstitialAdsManager.ShowInterstitial(null);
    }
}
