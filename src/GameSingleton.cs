/*
 * Sets up the game session and reacts to scene loads. Awake restores the playlist music volume
 * from the PlayerPrefs key "music_volume", defaulting to 1.0, and initialises network connectivity
 * monitoring. Start keeps the screen awake, caps the frame rate at 60, and starts anti-cheat
 * detection. A detection flags the player as a cheater. Every scene load clears the pause.
 */
using UnityEngine;
using CodeStage.AntiCheat.Detectors;

public class GameSingleton : MonoBehaviour {

    /// <summary>
    /// Legacy Unity callback, run after each scene load.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        PauseManager.setPause(false, true);
    }

    void Awake()
    {
        MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat("music_volume", 1.0f);

        NPBinding.NetworkConnectivity.Initialise();
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;

        ObscuredCheatingDetector.StartDetection(CheaterDetected);
    }


    void CheaterDetected()
    {
        var info = DataModel.PlayerInfo;
        // When no PlayerInfo exists yet, the detection is dropped and nothing is flagged.
        if (info != null)
            info.IsCheater = true;
    }
}
