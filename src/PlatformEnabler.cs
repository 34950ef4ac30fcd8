/*
 * On the chosen platform, sets the object's active state to on at Start; on other platforms it is
 * untouched.
 */
using UnityEngine;

public class PlatformEnabler : MonoBehaviour {

    public RuntimePlatform platform;
    public bool on;

    // Use this for initialization
    void Start () 
    {
        if (UnityExtensions.platform == platform)
        {
            gameObject.SetActive(on);
        }
    }
	
}
