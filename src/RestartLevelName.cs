/*
 * Points a sibling LoadLevelOnClick at the scene already loaded, so clicking it reloads the level.
 */
using UnityEngine;

public class RestartLevelName : MonoBehaviour
{
    void Start()
    {
        var load = GetComponent<LoadLevelOnClick>();
        if (load != null)
        {
            load.levelName = Application.loadedLevelName;
        }
    }
}
