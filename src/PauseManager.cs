/*
 * Static pause switch. Pausing saves Time.timeScale and sets it to 0. Unpausing restores the saved
 * value, or 1 when forceOne is set.
 */
using UnityEngine;
public class PauseManager
{
	private static bool paused = false;

	private static float prevTimeScaleValue = 1;

	public static void setPause(bool val, bool forceOne = false){
		paused = val;
		
		if(paused){
			// Pausing twice saves 0 here, so the next unpause restores 0 unless forceOne is set.
			prevTimeScaleValue = Time.timeScale;
			Time.timeScale = 0;
		}else{
			if(forceOne )
				prevTimeScaleValue = 1;

			Time.timeScale = prevTimeScaleValue;
		}
	}

	public static bool isPaused(){
		return paused;
	}
	
	public static bool togglePause()
	{
		setPause(!paused);
		return paused;
	}
}
