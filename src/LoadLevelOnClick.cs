/*
 * Loads the scene named in levelName on click, either at once or after delay, and either through
 * the loading screen or directly.
 */
using System;
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Load Level On Click")]
public class LoadLevelOnClick : MonoBehaviourExt
{
	public string levelName;
    public float delay;
    public bool useLoadingScreen;

	public void OnClick ()
	{
	    // An empty name logs an error and loads nothing.
	    if (string.IsNullOrEmpty(levelName))
	    {
	        Debug.LogError("Scene name is empty");
	        return;
	    }
        if (delay > 0) {
            WaitAndCall(delay, Load);
        } else {
            Load();
		}
	}

    void Load()
    {
        // Going to carShop while a gameplay track plays skips to the next song in the first
        // playlist controller.
        if(levelName == "carShop" && PlaylistController.Instances[0].CurrentPlaylistClip.name.ToLower().Contains("gameplay")){
            PlaylistController.Instances[0].PlayNextSong();          
        }

        if (useLoadingScreen)
        {
            Loading.LoadScene(levelName);
        }
        else
        {
            Application.LoadLevel(levelName);
        }
    }
}
