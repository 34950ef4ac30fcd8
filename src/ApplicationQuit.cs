/*
 * Button handler that quits the application when clicked.
 */
using UnityEngine;

public class ApplicationQuit : MonoBehaviour {

	public void OnClick()
	{
		Application.Quit();	
	}
}
