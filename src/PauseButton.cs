using UnityEngine;
using ObreDor;

public class PauseButton : MonoBehaviour 
{
    public void Do()
    {
        var race = DataModel.RaceManager.CurrentRace;
        // Toggling only happens while the race is started or paused. In any other state the key
        // and focus loss are ignored.
        if (race.Status != RaceState.Started && race.Status != RaceState.Paused) return;
        var paused = PauseManager.togglePause();
        // togglePause has already changed the flag, so false stops PauseGame from setting it
        // again.
        Unpause.PauseGame(paused, false);
    }

    /// <summary>
    /// Losing focus runs the same toggle as the button, unless the game is already paused.
    /// </summary>
    void OnApplicationFocus(bool val)
    {
        if (!val && !PauseManager.isPaused())
        {
            Do();
        }
    }

    void Update()
    {
        if(!Input.GetKeyUp(KeyCode.Escape)) return;
        Do();
    }
    

}
