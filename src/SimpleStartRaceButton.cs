using UnityEngine;

public class SimpleStartRaceButton : MonoBehaviour
{
	public RaceComboManager raceComboManager;

    public void OnClick()
    {   
		if (raceComboManager != null)
		{
			raceComboManager.InitBoughtCombos();
		}
		
        // Starts the race prepared by StartRaceButton, so the scene load below finds it current.
        DataModel.RaceManager.StartRace(StartRaceButton.preparedRace); //implicit race start by restart current play
        MasterAudio.PlaySoundAndForget("start_ex");  //implicit start_ex sound play 
        Loading.LoadLast();
    }
}
