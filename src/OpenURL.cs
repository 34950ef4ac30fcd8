/*
 * Opens the inspector-set url through Application.OpenURL when OnClick is invoked.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour 
{
	public string url;

	public void OnClick()
	{
		Application.OpenURL(url);
	}
}
