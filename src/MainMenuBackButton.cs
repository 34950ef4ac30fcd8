/*
 * When Escape is released, hides the topmost window at once, or opens the exit window if none is
 * open.
 */
using UnityEngine;

public class MainMenuBackButton : MonoBehaviour
{

	void Update () {
		if (!Input.GetKeyUp(KeyCode.Escape))
			return;

		var window = ObreDor.Windows.GetLastWindow();
		if (window == null)
			ObreDor.Windows.Show(ObreDor.WindowType.Exit);
		else
			window.Hide(0);
	}
}
