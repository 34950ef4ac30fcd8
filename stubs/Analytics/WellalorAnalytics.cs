// Stand-in for the game's analytics (Wellalor, Laika): events are printed (Wellalor's also kept in Events), nothing is sent.
using System.Collections;
using System.Collections.Generic;
using StandIns;

public static class WellalorAnalytics
{
    public static readonly List<KeyValuePair<string, Hashtable>> Events = new List<KeyValuePair<string, Hashtable>>();

    static WellalorAnalytics()
    {
        UnityEngine.Host.Resetting += Events.Clear;
    }

    public static void Report(string id)
    {
        EventLog.Add(Events, "WellalorAnalytics", id, null);
    }

    public static void Report(string id, Hashtable options)
    {
        EventLog.Add(Events, "WellalorAnalytics", id, options);
    }
}

public static class LaikaAnalytics
{
    public static void Report(string id, Hashtable options)
    {
        EventLog.Print("LaikaAnalytics", id, options);
    }
}
