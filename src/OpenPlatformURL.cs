/*
 * When OnClick runs, opens androidUrl on Android or iosUrl on iOS. Any other platform, including
 * the editor, only logs a warning with this object as context.
 */
using UnityEngine;

public class OpenPlatformURL : MonoBehaviour 
{
	public string iosUrl;
	public string androidUrl;

	public void OnClick()
	{
		if (UnityExtensions.platform == RuntimePlatform.Android)
		{
			Application.OpenURL(androidUrl);
		}
		else if (UnityExtensions.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL(iosUrl);
		}
		else
		{
			Debug.LogWarning("platform is not defined: " + UnityExtensions.platform, gameObject);
		}
	}
}
