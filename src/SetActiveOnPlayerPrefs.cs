/*
 * At start, sets this object active to isActive if the PlayerPrefs key exists, and to the opposite
 * otherwise.
 */
using UnityEngine;

public class SetActiveOnPlayerPrefs : MonoBehaviour 
{
    public string key;
    public bool isActive;

	// Use this for initialization
	void Start () 
    {
        if (PlayerPrefs.HasKey(key))
        {
            gameObject.SetActive(isActive);
        } 
        else
        {
            gameObject.SetActive(!isActive);
        }
	}
}
