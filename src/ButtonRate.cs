/*
 * Button handler that opens the rate link; RateMeController.OpenURL also records the decline flag.
 */
using UnityEngine;

public class ButtonRate : MonoBehaviour 
{
	public void OnClick()
	{
        RateMeController.OpenURL();
	}
}
