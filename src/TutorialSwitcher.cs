/*
 * Raises TutorialMode or NormalMode according to GamePlayManager.tutorialScene, either on Start
 * when onStart is set or whenever Do is called.
 */
using UnityEngine;

public class TutorialSwitcher : MonoBehaviour
{
	public bool onStart = false;
	public UnityEngine.Events.UnityEvent NormalMode;
	public UnityEngine.Events.UnityEvent TutorialMode;

	public void Start ()
	{
		if(onStart){
			Do();
		}
	}

	public void Do ()
	{
		if(GamePlayManager.tutorialScene)
			TutorialMode.Invoke();
		else
			NormalMode.Invoke();
	}

	public void SetTutorialCompleted()
	{
		// Stores 1 under "tutorialCompleted"; by contrast, DisableTutorialMode only clears the
		// in-memory flag.
		PlayerPrefs.SetInt("tutorialCompleted", 1);
	}

	public void DisableTutorialMode()
	{
		GamePlayManager.tutorialScene = false;
	}
}
