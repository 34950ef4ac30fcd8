/*
 * Reads the app's identity from the Android runtime through Unity's Java bridge. The current
 * activity is fetched from com.unity3d.player.UnityPlayer, and its package name is the bundle
 * identifier. The package manager's PackageInfo for that package supplies the version name and
 * code. Each property read makes fresh JNI calls, and nothing is cached. BundleLink instead goes
 * through the Configurator singleton to the store URL of the configuration matching the bundle
 * identifier.
 */
using System;
using UnityEngine;

public class BundleUtilities
{

	public static string BundleLink{ get { return Configurator.Instance.CurrentConfiguration.URL;}}

    public static string BundleIdentifier
    {
        get
        {
            return CurrentActivity.Call<String>("getPackageName");
        }
    }
    static string WPBundleID {get{ return string.Empty;}}

    public static string BundleVersion
    {
        get
        {
            AndroidJavaObject mCurrentActivity = CurrentActivity;
            String mPackageName = mCurrentActivity.Call<String>("getPackageName");
            var info = GetPackageInfo(mPackageName,mCurrentActivity);
            return info.Get<String>("versionName");
        }
    }
    public static int BundleVersionCode
    {
        get
        {
            AndroidJavaObject mCurrentActivity = CurrentActivity;
            String mPackageName = mCurrentActivity.Call<String>("getPackageName");
            var info = GetPackageInfo(mPackageName,mCurrentActivity);
            return info.Get<int>("versionCode");
        }
    }

    /// <summary>
    /// Each read builds a new AndroidJavaClass wrapper and fetches the static currentActivity field
    /// again.
    /// </summary>
    static AndroidJavaObject CurrentActivity
    {
        get
        {
            var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            return jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    /// <summary>
    /// A null activity falls back to the current one. options is passed to Android's getPackageInfo
    /// as its flags argument, and 0 requests no extra data.
    /// </summary>
    static AndroidJavaObject GetPackageInfo(string packageName, AndroidJavaObject mCurrentActivity = null, int options = 0)
    {
        if (mCurrentActivity == null)
            mCurrentActivity = CurrentActivity;
        
        AndroidJavaObject mPackageManager = mCurrentActivity.Call<AndroidJavaObject>("getPackageManager");
        return mPackageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, options);
    }
}
