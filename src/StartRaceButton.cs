/*
 * When clicked, prepares a race and either starts it and loads the scene or, when a video ad is
 * available, opens the booster window instead, leaving the prepared race and mission data in
 * statics for a later start.
 */
using UnityEngine;

public class StartRaceButton : MonoBehaviour
{
    public static bool freeRide = true;
    public bool restartCurrent;

	public string scene;
    public bool reload;
    public RaceMap raceMap;
    public static Race preparedRace;
    public static MissionData missionData;

    void OnClick()
    {
		StartRace();
	}
	
    public void StartRace()
    {
        // reload replaces the configured scene with the one currently loaded.
        if (reload)
			scene = Application.loadedLevelName;

		Loading.sceneName = scene;

		Race.raceCombos = DataModel.PlayerInfo.raceCombos.Clone();

        if (restartCurrent)
        {
            // Restarting reuses the mission data kept from the previous start.
            preparedRace = DataModel.RaceManager.PrepareRace(missionData);
		}
        else
        {
            var map = InstancePool.Get<LobbyMap>();
            if (map != null)
            {
                missionData = map.currentPick.missionData;
                preparedRace = DataModel.RaceManager.PrepareRace(missionData);
			}
            else
            {
                missionData = null;

                // In this branch restartCurrent is already false, so only reload keeps the current
                // map choice.
                if (!restartCurrent && !reload)
                    LevelToLoadProvider.map = raceMap;

                preparedRace = DataModel.RaceManager.PrepareRace();
            }
		}
		
		if ( VideoManager.CanShowVideo() )
		{
			ObreDor.Windows.Show(ObreDor.WindowType.Booster);
		}
		else
		{
			DataModel.RaceManager.StartRace(preparedRace);
			Loading.LoadScene(scene);
		}
				
    }
}
