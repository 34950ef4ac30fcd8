/*
 * On click, hides the assigned window, or does nothing if none is set.
 */
using UnityEngine;

public class ButtonRestoreProgress : MonoBehaviour
{
	public Window window;
	
	public void OnClick () {
		if ( window != null )
			window.Hide();
	}
}
