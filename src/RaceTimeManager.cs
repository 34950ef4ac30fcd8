/*
 * Each frame shows the current race's remaining time and distance, and turns the time red and
 * plays a sound once when nine seconds or fewer remain. StartTimer starts the race's countdown and
 * rearms that warning; OnDisable stops the countdown.
 */
using TMPro;
using UnityEngine;

public class RaceTimeManager : MonoBehaviour
{
    public TextMeshProUGUI ui;
    public TextMeshProUGUI distance;
    public AudioSource audioSource;

	bool endTime;
	
    public void StartTimer()
    {
        // Assumes a current race exists; only a missing timer is checked.
        if (DataModel.RaceManager.CurrentRace.RaceTimer == null)
            return;

		endTime = false;
        DataModel.RaceManager.CurrentRace.RaceTimer.StartTimer();
    }

    public void OnDisable()
    {
		if (DataModel.RaceManager.CurrentRace == null || DataModel.RaceManager.CurrentRace.RaceTimer == null)
            return;
            
		DataModel.RaceManager.CurrentRace.RaceTimer.KillTimer();
    }

    public void Update()
    {
        if (DataModel.RaceManager != null
            && DataModel.RaceManager.CurrentRace != null
            && DataModel.RaceManager.CurrentRace.RaceTimer != null)
        {
            var secondsLeft = DataModel.RaceManager.CurrentRace.RaceTimer.secondsLeft;
			
			if ( secondsLeft <= 9 && !endTime )
			{
				endTime = true;
				ui.color = Color.red;
				audioSource.Play();
			}
			
			ui.text = secondsLeft.FormatMinuteTime();

            // Race distance minus distance covered; for example, 5 minus 3.2 gives 1.8.
            var distanceLeft = DataModel.RaceManager.CurrentRace.raceDistance - DataModel.RaceManager.CurrentRace.Distance;

           distance.text = distanceLeft.FormatFloat();
		}
        else
        {
            // With no race or no timer, the time and distance panels are hidden.
            ui.transform.parent.gameObject.SetActive(false);
            distance.transform.parent.gameObject.SetActive(false);
        }
    }
}
