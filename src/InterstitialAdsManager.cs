using System;

/// <summary>
/// Shows AdMob interstitials (the platform's admobInterstitialID) through one FullscreenAdsWrapper.
/// A loaded ad shows at once; otherwise one is loaded and shown when ready. The callback runs when
/// the ad closes or fails to load. A closed ad is destroyed by the wrapper, so the next request
/// loads a new one.
/// </summary>
public static class InterstitialAdsManager
{
	static FullscreenAdsWrapper wrapper;
	static Action callback;
	static bool loading;
	static bool showWhenLoaded;

	public static void ShowInterstitial(Action cb)
	{
		callback = cb;
		if (wrapper != null && wrapper.IsAvailable)
		{
			wrapper.Show();
			return;
		}
		showWhenLoaded = true;
		if (loading)
			return;

		loading = true;
		var config = Configurator.Instance;
		string id = config != null ? config.PlatformConfiguration.admobInterstitialID : null;
		if (wrapper == null)
		{
			wrapper = new FullscreenAdsWrapper(id);
			wrapper.AdLoaded += OnLoaded;
			wrapper.AdFailed += OnFailed;
			wrapper.AdClosed += OnClosed;
		}
		else
		{
			wrapper.Create(id);
		}
	}

	static void OnLoaded(FullscreenAdsWrapper ad)
	{
		loading = false;
		if (!showWhenLoaded)
			return;
		showWhenLoaded = false;
		ad.Show();
	}

	static void OnFailed(FullscreenAdsWrapper ad)
	{
		loading = false;
		showWhenLoaded = false;
		Done();
	}

	static void OnClosed(FullscreenAdsWrapper ad)
	{
		Done();
	}

	static void Done()
	{
		var cb = callback;
		callback = null;
		if (cb != null)
			cb();
	}
}
