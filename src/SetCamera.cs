/*
 * Camera option button: the chosen image fades to full alpha and the others to 0.4, the type is
 * saved to Constants and the "camera" pref, and needReinit reapplies the camera at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetCamera : MonoBehaviour
{
	public Image me;
	public Image[] others;
	public bool needReinit;
	public Constants.CameraType type = Constants.CameraType.NEAR;

	void Start()
	{
		if (type == Constants.Default.GameCameraSettings)
		{
			Set();
		}
	}

	public void Set()
	{
		foreach (Image img in others)
		{
			img.CrossFadeAlpha(0.4f, 0.3f, true);
		}
		me.CrossFadeAlpha(1, 0.3f, true);

		Constants.Default.GameCameraSettings = type;
		PlayerPrefs.SetInt("camera", (int)type);
		if (needReinit)
		{
			InstancePool.Get<GameCameraSettings>().SetCameraOnIntroEnd();
		}
	}
}
