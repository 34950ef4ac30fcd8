using System;
using UnityEngine.Advertisements;

/// <summary>
/// AppLovin: plain videos are its preloaded interstitials, rewarded ones its incentivized
/// interstitials. The SDK gives no result, so a show counts as watched and the next ad is loaded.
/// </summary>
public class ApplovinVideoAds : IVideoAds
{
	public ApplovinVideoAds()
	{
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();
		AppLovin.LoadRewardedInterstitial();
	}

	public string Name
	{
		get { return "Applovin"; }
	}

	public bool CanShowVideo()
	{
		return AppLovin.HasPreloadedInterstitial();
	}

	public bool CanShowRewarded()
	{
		return AppLovin.IsIncentInterstitialReady();
	}

	public void ShowVideo(Action<ShowResult> cb)
	{
		AppLovin.ShowInterstitial();
		AppLovin.PreloadInterstitial();
		if (cb != null)
			cb(ShowResult.Finished);
	}

	public void ShowRewardedVideo(Action<ShowResult> cb)
	{
		AppLovin.ShowRewardedInterstitial();
		AppLovin.LoadRewardedInterstitial();
		if (cb != null)
			cb(ShowResult.Finished);
	}

	public void ResetCounters()
	{
		AppLovin.PreloadInterstitial();
		AppLovin.LoadRewardedInterstitial();
	}
}
