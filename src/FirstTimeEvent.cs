/*
 * Reports an analytics event the first time its prefs key is below 1, then stores 10 under the
 * key; on later calls it can deactivate its own object.
 */
using UnityEngine;

public class FirstTimeEvent : MonoBehaviour {

	public string prefsKey;
	public string eventKey;
	public bool OnStart=true;
	public bool hideOtherAttempts = true;

	// Use this for initialization
	void Start () {
		if (OnStart)
			RegisterEvent();
	}

	public void RegisterEvent(){
		if(PlayerPrefs.GetInt(prefsKey,0)<1)
		{
			PlayerPrefs.SetInt(prefsKey,10);
			WellalorAnalytics.Report(eventKey);
		}else if(hideOtherAttempts){
			this.gameObject.SetActive(false);
		}
	}
}
