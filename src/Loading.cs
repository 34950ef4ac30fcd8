/*
 * Passes a target scene through the static sceneName. LoadScene stores it and opens the scene
 * named Loading. Start waits time seconds, then LoadNow loads sceneName asynchronously.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class Loading : MonoBehaviourExt
{
	public static string sceneName;
	
	public float time = 1;

	public static void LoadScene(string scene)
	{
		sceneName = scene;
		LoadLast();
	}
	
	public static void LoadLast()
	{
		Time.timeScale = 1;
		Application.LoadLevel("Loading");
	}
	
	protected virtual void Start()
	{
		// WaitForSeconds counts scaled time, so a timeScale of zero left over from a paused game
		// would keep LoadNow from ever running.
		Time.timeScale = 1;
		WaitAndCall(time, LoadNow);
	}
	
	public void LoadNow()
	{
		Application.LoadLevelAsync(sceneName);
	}
}
