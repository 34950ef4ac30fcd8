/*
 * Pauses or resumes the game. PauseGame updates the pause flag unless told not to, pauses the
 * race, then shows the pause window or hides the top window; a click resumes.
 */
using UnityEngine;
using ObreDor;

public class Unpause : MonoBehaviour
{
    public static void PauseGame(bool pause, bool updateValue = true)
    {
        // Pass updateValue as false when the caller has already set the flag itself, as
        // PauseButton does after togglePause.
        if (updateValue)
        {
            PauseManager.setPause(pause);
        }

        DataModel.RaceManager.PauseRace(pause);

        if (pause)
        {
            Windows.Show(WindowType.PauseGame);
        }
        else
        {
            var win = Windows.GetLastWindow();
            if (win != null)
            {
                win.Hide();
            }
        }
    }

    public void OnClick()
    {
        PauseGame(false);
    }
}
