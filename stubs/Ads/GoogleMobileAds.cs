// Stand-in for Google Mobile Ads (AdMob): banners and interstitials that load, show and close without a network.
using System;
using System.Collections.Generic;
using StandIns;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        /// <summary>
        /// Width and height are dropped; Google's AdSize keeps and reports them.
        /// </summary>
        public AdSize(int width, int height)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        // Banners loaded and on screen now (stand-in only, for a run to read).
        public static readonly List<BannerView> Visible = new List<BannerView>();

        bool loaded, destroyed;

        static BannerView()
        {
            Host.Resetting += Visible.Clear;
        }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (destroyed)
                return;
            loaded = true;
            Show();
        }

        public void Show()
        {
            if (loaded && !destroyed && !Visible.Contains(this))
                Visible.Add(this);
        }

        public void Hide()
        {
            Visible.Remove(this);
        }

        public void Destroy()
        {
            destroyed = true;
            Hide();
        }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        readonly string adUnitId;
        bool loaded, destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            NextFrame.Run(() =>
            {
                if (destroyed)
                    return;
                // Only an empty ad unit id fails here; the real SDK also fails on network errors
                // and when no ad is available.
                if (string.IsNullOrEmpty(adUnitId))
                {
                    if (OnAdFailedToLoad != null)
                        OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
                    return;
                }
                loaded = true;
                if (OnAdLoaded != null)
                    OnAdLoaded(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// OnAdClosed fires at once with nothing on screen; the real SDK raises it only when the
        /// user dismisses the ad.
        /// </summary>
        public void Show()
        {
            if (!loaded || destroyed)
                return;
            loaded = false;
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
