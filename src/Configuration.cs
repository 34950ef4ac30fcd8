/*
 * Serializable per-bundle settings record: identifiers and keys for outside services, plus a list
 * of per-platform ad settings. GetPlatformConfig finds the entry for a platform. When that entry
 * is absent, it creates and appends one, so a lookup can change the list and never returns null.
 * URL builds a store page link from the live package name on Android and from iosID on other
 * platforms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class Configuration {

	public string name;

	public string bundleID; 
	public string defineSymbols; 
	public string googleConsoleID;
    public string onesignalGoogleConsole;
    public string iosID;
    public string pushwooshID;
    public string unibillKey;
    public string oneSignal;
    public string appMetrika;

	public List<PlatformConfiguration> platformConfigs = new List<PlatformConfiguration>();

    public PlatformConfiguration GetPlatformConfig(RuntimePlatform platform)
    {
        // FirstOrDefault returns the first match, so a later duplicate entry for the same platform
        // is never returned.
        var platformConfig = platformConfigs.FirstOrDefault(configuration => configuration.platform == platform);
        if (platformConfig == null)
        {
            platformConfig = new PlatformConfiguration{platform = platform};
            platformConfigs.Add(platformConfig);
        }
        return platformConfig;
    }

    public string URL
    {
        get
        {
            // Every platform other than Android, the editor included, gets the App Store form of
            // the link.
            if(UnityExtensions.platform == RuntimePlatform.Android)
                return "http://play.google.com/store/apps/details?id="+BundleUtilities.BundleIdentifier;
            else
                return "https://itunes.apple.com/app/id"+iosID;
        }
    }
}

[Serializable]
public class PlatformConfiguration
{
    public RuntimePlatform platform;
    public string admobBannerID;
    public string admobInterstitialID;
    public string unityAdsID;
    public string supersonicId;
    public string appodealKey;
}
