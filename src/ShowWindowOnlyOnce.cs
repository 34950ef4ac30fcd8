/*
 * Shows a window and reports an analytics event when its prefs key is below 1, then sets the key
 * to 10 so later calls skip both.
 */
using ObreDor;
using UnityEngine;

public class ShowWindowOnlyOnce : MonoBehaviour
{
    public WindowType window;
    public string prefsKey;
    public string eventKey;
    public bool onStart = true;

    void Start()
    {
        if (onStart)
            RegisterEvent();
    }

    public void RegisterEvent()
    {
        if (PlayerPrefs.GetInt(prefsKey, 0) < 1)
        {
            WellalorAnalytics.Report(eventKey);
            Windows.Show(window);
            PlayerPrefs.SetInt(prefsKey, 10);
        }
    }
}
