/*
 * Serves the game's video interface through Appodeal, using one callback slot for whichever video
 * is showing. Show stores the callback and clears the finished flag. The SDK listener marks a
 * video as finished, and its closed event reports Finished or Skipped. A failed show reports
 * Failed at once and blocks both video kinds until ResetCounters.
 */
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.Advertisements;

/// <summary>
/// Appodeal with the platform's appodealKey: plain videos are its non-skippable videos. A video
/// closed before it finished reports Skipped.
/// </summary>
public class AppodealVideoAds : IVideoAds, IRewardedVideoAdListener, INonSkippableVideoAdListener
{
	/// <summary>
	/// Only one show is pending at a time; a new Show replaces the callback it holds.
	/// </summary>
	Action<ShowResult> callback;
	bool finished;
	/// <summary>
	/// Any non-zero count makes both CanShow methods false.
	/// </summary>
	int failures;

	public AppodealVideoAds()
	{
		var config = Configurator.Instance;
		// Without a Configurator the SDK is initialised with a null key.
		string key = config != null ? config.PlatformConfiguration.appodealKey : null;
		Appodeal.initialize(key, Appodeal.INTERSTITIAL | Appodeal.NON_SKIPPABLE_VIDEO | Appodeal.REWARDED_VIDEO);
		Appodeal.setRewardedVideoCallbacks(this);
		Appodeal.setNonSkippableVideoCallbacks(this);
	}

	public string Name
	{
		get { return "Appodeal"; }
	}

	public bool CanShowVideo()
	{
		return failures == 0 && Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO);
	}

	public bool CanShowRewarded()
	{
		return failures == 0 && Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
	}

	public void ShowVideo(Action<ShowResult> cb)
	{
		Show(Appodeal.NON_SKIPPABLE_VIDEO, cb);
	}

	public void ShowRewardedVideo(Action<ShowResult> cb)
	{
		Show(Appodeal.REWARDED_VIDEO, cb);
	}

	void Show(int type, Action<ShowResult> cb)
	{
		callback = cb;
		// Cleared before the show because the finished and closed events arrive afterwards through
		// the listener.
		finished = false;
		// A show the SDK refuses fails at once, without waiting for any listener event.
		if (!Appodeal.show(type))
		{
			failures++;
			Done(ShowResult.Failed);
		}
	}

	void Done(ShowResult result)
	{
		var cb = callback;
		// Cleared before invoking, so a later closed event calls nothing and a Show started inside
		// the callback keeps its own callback.
		callback = null;
		if (cb != null)
			cb(result);
	}

	public void ResetCounters()
	{
		// The only place failures returns to zero.
		failures = 0;
	}

	public void onRewardedVideoLoaded() { }
	public void onRewardedVideoFailedToLoad() { }
	public void onRewardedVideoShown() { }
	public void onRewardedVideoFinished(int amount, string name) { finished = true; }
	/// <summary>
	/// Finished only when the finished event came before the close.
	/// </summary>
	public void onRewardedVideoClosed() { Done(finished ? ShowResult.Finished : ShowResult.Skipped); }

	public void onNonSkippableVideoLoaded() { }
	public void onNonSkippableVideoFailedToLoad() { }
	public void onNonSkippableVideoShown() { }
	public void onNonSkippableVideoFinished() { finished = true; }
	public void onNonSkippableVideoClosed() { Done(finished ? ShowResult.Finished : ShowResult.Skipped); }
}
