// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized, a shown video reports Finished at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        static Advertisement()
        {
            Host.Resetting += () => isInitialized = false;
        }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        /// <summary>
        /// placementId is ignored here; Unity Ads answers for each placement separately.
        /// </summary>
        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
