/*
 * On OnClick, writes one inspector value to PlayerPrefs under prefsKey, choosing the int, bool or
 * string field by prefsType. Bools are stored as the int 1 or 0.
 */
using UnityEngine;

public class SetPlayerPrefsOnClick : MonoBehaviour 
{
	public PlayerPrefsType prefsType;
	public string prefsKey = string.Empty;
	public int intValue = 1;
	public bool boolValue = true;
	public string stringValue = string.Empty;

	public void OnClick()
	{
		switch (prefsType)
		{
		case PlayerPrefsType.intValue:
			PlayerPrefs.SetInt(prefsKey, intValue);
			break;
		case PlayerPrefsType.boolValue:
			PlayerPrefs.SetInt(prefsKey, boolValue ? 1 : 0);
			break;
		case PlayerPrefsType.stringValue:
			PlayerPrefs.SetString(prefsKey, stringValue);
			break;
		}
	}
}
