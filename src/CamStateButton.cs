/*
 * Passes a received OnClick message on to switcher.Toggle.
 */
using UnityEngine;

public class CamStateButton : MonoBehaviour {

	public GUI_CameraStateSwitcher switcher;

	void OnClick()
	{
		switcher.Toggle();
	}
}
