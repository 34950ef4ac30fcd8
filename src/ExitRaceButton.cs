/*
 * Forwards a UI click to the race manager to exit the current race.
 */
using UnityEngine;

public class ExitRaceButton : MonoBehaviour {
    
    public void OnClick()
    {
        DataModel.RaceManager.ExitRace();
    }
}
