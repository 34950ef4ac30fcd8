using System;
using UnityEngine.Advertisements;

/// <summary>
/// One video ad provider for VideoManager. A provider whose show failed stops offering until
/// ResetCounters (the app regained focus).
/// </summary>
public interface IVideoAds
{
	string Name { get; }
	bool CanShowVideo();
	bool CanShowRewarded();
	void ShowVideo(Action<ShowResult> cb);
	void ShowRewardedVideo(Action<ShowResult> cb);
	void ResetCounters();
}
