/*
 * Loads the scene named in levelName, either on Start when onStart is set or when Load is called.
 * WaitAndCall applies an optional delay first. The asynch flag picks between the legacy async and
 * sync scene loads.
 */
using UnityEngine;

public class LoadLevelTime : MonoBehaviourExt
{
    public string levelName;
	public bool asynch;
    public float delay;

    public bool onStart = true;

    void Start()
    {
        if (onStart)
            Load();
    }

    /// <summary>
    /// Overwrites levelName, so later calls to the parameterless Load use this scene too.
    /// </summary>
    public void Load(string _scene)
    {
        levelName = _scene;
        Load();
    }

    public void Load()
    {
        if (string.IsNullOrEmpty(levelName))
        {
            Debug.LogError("Scene name is empty");
            return;
        }

        // A delay of zero or less loads at once, within this call.
        if (delay > 0)
            WaitAndCall(delay, LoadingSwitch);
        else
            LoadingSwitch();
    }

    public void LoadingSwitch()
    {
        if (asynch)
            Application.LoadLevelAsync(levelName);
        else
            Application.LoadLevel(levelName);
    }
}
