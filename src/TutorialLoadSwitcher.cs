/*
 * At Start, fires onGame when the tutorialCompleted pref is above 0; otherwise copies the player's
 * race combos, starts a race, flags the tutorial scene and fires onTutorial.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TutorialLoadSwitcher : MonoBehaviourExt
{
	public UnityEvent onTutorial;
	public UnityEvent onGame;

	RaceComboManager raceComboManager;
	public static bool TutorialCompleted
	{
		get
		{
			return PlayerPrefs.GetInt("tutorialCompleted", 0) > 0;
		}
	}

	void Start()
	{
		if (TutorialCompleted)
		{
			onGame.Invoke();
		}
		else
		{
			Race.raceCombos = DataModel.PlayerInfo.raceCombos.Clone();
			DataModel.RaceManager.StartRace();
			GamePlayManager.tutorialScene = true;
			onTutorial.Invoke();
		}
	}
}
