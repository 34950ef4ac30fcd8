/*
 * Hides the banner while this object lives, and re-applies the scene check when it is destroyed.
 */
using UnityEngine;

public class HideAdsOnStart : MonoBehaviour {

	void Start () {
		BannerAds.HideAd();
	}

	void OnDestroy()
	{
		BannerAds.ShowBannerWithChecks();
	}
}
