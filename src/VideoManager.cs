/*
 * Keeps one surviving instance, which registers three ad providers in a fixed order and sends each
 * show request to the first provider that is ready. The static queries and show calls go through
 * Instance; before Start fills the list they find no providers. Regaining focus resets each
 * provider's counters.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Utility;

public class VideoManager : MonoBehaviour
{
    public static VideoManager Instance { get; private set; }
    [SerializeField]
    [Header("UnityAds")]
    public string unityAdsKey;
    public string superSonicId;
    [SerializeField]
    public string unityAdsVideoZone = "defaultZone";
    [SerializeField]
    public string unityAdsRewardedZone = "rewardedVideoZone";

    private readonly List<IVideoAds> videoAds =new List<IVideoAds>();


    private void Awake()
    {
        // A later duplicate destroys its own object and leaves the first instance in place.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

	void Start ()
    {

        // Order sets priority, since the show methods try earlier providers first.
        videoAds.Add(new UnityAdsVideoAds(unityAdsKey, unityAdsVideoZone, unityAdsRewardedZone));
        
        videoAds.Add(new AppodealVideoAds());

        videoAds.Add(new ApplovinVideoAds());
    }

    public static bool CanShowRewardedVideo()
    {
        return Instance.videoAds.Any(ad => ad.CanShowRewarded());
    }

    public static bool CanShowVideo()
    {
        return Instance.videoAds.Any(ad => ad.CanShowVideo());       
    }


    public static void ShowRewardedVideo(Action<ShowResult> callback)
    {
        foreach (var ad in Instance.videoAds)
        {
            // Only the first ready provider plays; if none is ready, the callback is never
            // invoked.
            if (!ad.CanShowRewarded()) continue;

            ad.ShowRewardedVideo(callback);
            break;
        }
    }

    public static void ShowVideo(Action<ShowResult> callback)
    {
        foreach (var ad in Instance.videoAds)
        {
            if (!ad.CanShowVideo()) continue;

            ad.ShowVideo(callback);

            // Analytics are reported only for plain videos, naming the provider that played.
            const string showedVideoMsg = "Showed video";
            var hashParams = new Hashtable() {{"type", ad.Name}};
            LaikaAnalytics.Report(showedVideoMsg, hashParams);
            break;
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus) return;

        foreach (var ad in videoAds)
        {
            ad.ResetCounters();
        }
    }
}
