/*
 * Captures the screen into a texture, asks the native media library to save it to the gallery and
 * reports whether the save succeeded to analytics.
 */
using System.Collections;
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.MediaLibrary;
using VoxelBusters.Utility;

public class SaveScreenshot : InstanceBehaviour 
{
	public void TakeScreenshot(System.Action<Texture> callback)
	{
		StartCoroutine( TextureExtensions.TakeScreenshot( (Texture2D texture) =>  {

			NPBinding.MediaLibrary.SaveImageToGallery(texture, SaveImageToGalleryFinished);

			// The callback runs right after the save is requested, without waiting for
			// SaveImageToGalleryFinished.
			callback.CallCallback(texture);
		} ) );
	}

	void SaveImageToGalleryFinished(bool saved)
	{
		if(saved)
			WellalorAnalytics.Report("Socialization", new System.Collections.Hashtable{{"Screenshot", "success: save screenshot"}});
		else
			WellalorAnalytics.Report("Socialization", new System.Collections.Hashtable{{"Screenshot", "fail: save screenshot"}});
	}
}
