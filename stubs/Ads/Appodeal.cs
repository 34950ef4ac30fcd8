// Stand-in for the Appodeal SDK: loaded once initialized, show() plays the listener's Shown, Finished and Closed at once.
using UnityEngine;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }

    public interface INonSkippableVideoAdListener
    {
        void onNonSkippableVideoLoaded();
        void onNonSkippableVideoFailedToLoad();
        void onNonSkippableVideoShown();
        void onNonSkippableVideoFinished();
        void onNonSkippableVideoClosed();
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int REWARDED_VIDEO = 128;
        public const int NON_SKIPPABLE_VIDEO = 256;

        static bool initialized;
        static IRewardedVideoAdListener rewardedListener;
        static INonSkippableVideoAdListener nonSkippableListener;

        static Appodeal()
        {
            Host.Resetting += () =>
            {
                initialized = false;
                rewardedListener = null;
                nonSkippableListener = null;
            };
        }

        public static void initialize(string appKey, int adTypes)
        {
            initialized = true;
        }

        /// <summary>
        /// adTypes is ignored, so every type counts as loaded; Appodeal checks each type
        /// separately.
        /// </summary>
        public static bool isLoaded(int adTypes)
        {
            return initialized;
        }

        public static bool show(int adTypes)
        {
            if (!initialized)
                return false;
            if ((adTypes & REWARDED_VIDEO) != 0 && rewardedListener != null)
            {
                rewardedListener.onRewardedVideoShown();
                // The reward amount and name are fixed here; Appodeal passes the reward set up for
                // the app.
                rewardedListener.onRewardedVideoFinished(1, "reward");
                rewardedListener.onRewardedVideoClosed();
            }
            if ((adTypes & NON_SKIPPABLE_VIDEO) != 0 && nonSkippableListener != null)
            {
                nonSkippableListener.onNonSkippableVideoShown();
                nonSkippableListener.onNonSkippableVideoFinished();
                nonSkippableListener.onNonSkippableVideoClosed();
            }
            return true;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedListener = listener;
        }

        public static void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener listener)
        {
            nonSkippableListener = listener;
        }
    }
}
