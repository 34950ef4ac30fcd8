/*
 * Points a sibling LoadLevelOnClick at Lobby when mission data is set, and at carShop otherwise.
 */
using UnityEngine;

public class QuitLevelName : MonoBehaviour
{
    void Start()
    {
        var load = GetComponent<LoadLevelOnClick>();
        if (load != null)
        {
            load.levelName = StartRaceButton.missionData == null ? "carShop" : "Lobby";
        }
    }
}
