/*
 * Wraps one Google Mobile Ads interstitial. The constructor creates it and starts loading. A
 * successful load marks it available and raises AdLoaded, and a failed load raises AdFailed.
 * Closing the ad raises AdClosed and then destroys it. After a close, Create must be called again
 * with an ad unit id before the next Show can display anything.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class FullscreenAdsWrapper {


    InterstitialAd interstitial;
    /// <summary>
    /// Set only by the loaded handler and cleared by Destroy; this is what IsAvailable and Show
    /// check.
    /// </summary>
    bool cached = false;

    public event Action<FullscreenAdsWrapper> AdLoaded;
    public event Action<FullscreenAdsWrapper> AdFailed;
    public event Action<FullscreenAdsWrapper> AdClosed;

    public bool IsAvailable{ get{ return cached;} }

    public FullscreenAdsWrapper(string admobId)
    {
        Create (admobId);
    }


    /// <summary>
    /// Does nothing until the ad has loaded, so an early call shows nothing and raises no event.
    /// </summary>
    public void Show()
    {
        if (cached)
        {
            interstitial.Show();
        }
    }

    /// <summary>
    /// Each call replaces the interstitial field. The handlers are attached before LoadAd so that
    /// the load result reaches them.
    /// </summary>
    public void Create(string admobId)
    {
        interstitial = new InterstitialAd (admobId);


        AdRequest request = new AdRequest.Builder().
            Build();


        interstitial.OnAdLoaded += (object sender, EventArgs args) =>
        {
            cached = true;

            AdLoaded.CallCallback(this);
        };

        interstitial.OnAdClosed += (object sender, EventArgs args) =>
        {
            // AdClosed is raised before the ad is torn down, so handlers can still read
            // IsAvailable as true.
            AdClosed.CallCallback(this);
            Destroy();
        };

        interstitial.OnAdFailedToLoad += (sender, args) =>
        {
            AdFailed.CallCallback(this);
        };
        
        interstitial.LoadAd(request);
    }

    private void Destroy()
    {
        cached = false;
        interstitial.Destroy();
        interstitial = null;
    }

}
