/*
 * Replaces the sibling OpenURL's url with the config value for key, keeping the current url as the
 * default.
 */
using UnityEngine;

[RequireComponent(typeof(OpenURL))]
public class GetURLFromConfig : MonoBehaviour {
	public string key;

	// Use this for initialization
	void Start () {
		OpenURL openurl = GetComponent<OpenURL>(); 
		string urlFromConfig = WellalorConfig.Get<string>(key, openurl.url);
		openurl.url = urlFromConfig;
	}
}
