/*
 * Exposes Application.platform and checks through Android's PackageManager whether a package is
 * installed. IsAppInstalled reaches the current Android activity through AndroidJavaClass, so it
 * needs an Android player.
 */
using System;
using UnityEngine;

public static class UnityExtensions
{
	public static RuntimePlatform platform
	{
		get
		{
			return Application.platform;
		}
	}

	public static bool IsAppInstalled(string bundleID)
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

		AndroidJavaObject launchIntent = null;
		//if the app is installed, no errors. Else, doesn't get past next line
		try
		{
			// getLaunchIntentForPackage returns null for a package with no launchable activity. A
			// Java exception here also makes the method return false.
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
		}
		catch (Exception ex)
		{
			return false;
		}

		return (launchIntent != null);
	}

}
