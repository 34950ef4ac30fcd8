/*
 * Sets Loading's static target scene in Awake, which runs before any Start reads it.
 */
using UnityEngine;

public class LoadingStartScene : MonoBehaviour
{
    public string loadingScene;

	void Awake ()
	{
	    Loading.sceneName = loadingScene;
	}
}
