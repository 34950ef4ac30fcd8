/*
 * Control option button: highlights its image, saves the type to Constants and the "control" pref,
 * and with needReinit reinitialises every UserControlUI and KeysControll.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetControllOnClick : MonoBehaviour
{
	public Constants.ControllType type;
	public Image me;
	public Image[] others;
	public bool needReinit;

	void Start()
	{
		if (type == Constants.Default.controllType)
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

		Constants.Default.controllType = type;
		PlayerPrefs.SetInt("control", (int)type);
		if (needReinit)
		{
			foreach (UserControlUI ui in UserControlUI.controls)
			{
				ui.Init();
			}
			KeysControll.instance.Init();
		}

	}
}
