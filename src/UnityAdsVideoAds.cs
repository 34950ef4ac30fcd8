/*
 * Adapts Unity Ads to IVideoAds: plain videos play on the video placement and rewarded ones on the
 * rewarded placement, both given at construction, and each result is passed on to the caller's
 * callback.
 */
using System;
using UnityEngine.Advertisements;

public class UnityAdsVideoAds : IVideoAds
{
	readonly string videoZone;
	readonly string rewardedZone;
	/// <summary>
	/// Counts Failed results since the last ResetCounters; a single failure makes both CanShow
	/// methods return false.
	/// </summary>
	int failures;

	public UnityAdsVideoAds(string key, string videoZone, string rewardedZone)
	{
		this.videoZone = videoZone;
		this.rewardedZone = rewardedZone;
		// Initialization happens once per session, so a later instance keeps the key passed by the
		// first.
		if (!Advertisement.isInitialized)
			Advertisement.Initialize(key);
	}

	public string Name
	{
		get { return "UnityAds"; }
	}

	public bool CanShowVideo()
	{
		return failures == 0 && Advertisement.IsReady(videoZone);
	}

	public bool CanShowRewarded()
	{
		return failures == 0 && Advertisement.IsReady(rewardedZone);
	}

	public void ShowVideo(Action<ShowResult> cb)
	{
		Show(videoZone, cb);
	}

	public void ShowRewardedVideo(Action<ShowResult> cb)
	{
		Show(rewardedZone, cb);
	}

	void Show(string zone, Action<ShowResult> cb)
	{
		Advertisement.Show(zone, new ShowOptions
		{
			resultCallback = result =>
			{
				if (result == ShowResult.Failed)
					failures++;
				if (cb != null)
					cb(result);
			}
		});
	}

	public void ResetCounters()
	{
		failures = 0;
	}
}
