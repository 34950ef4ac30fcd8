// Stand-in for Yandex AppMetrica: events are kept in AppMetrica.Events and printed, nothing is sent.
using System.Collections;
using System.Collections.Generic;
using StandIns;

public interface IYandexAppMetrica
{
    void ReportEvent(string message);
    void ReportEvent(string message, Hashtable parameters);
}

public class AppMetrica : IYandexAppMetrica
{
    public static readonly List<KeyValuePair<string, Hashtable>> Events = new List<KeyValuePair<string, Hashtable>>();
    static readonly AppMetrica instance = new AppMetrica();

    public static IYandexAppMetrica Instance { get { return instance; } }

    static AppMetrica()
    {
        UnityEngine.Host.Resetting += Events.Clear;
    }

    public void ReportEvent(string message)
    {
        EventLog.Add(Events, "AppMetrica", message, null);
    }

    public void ReportEvent(string message, Hashtable parameters)
    {
        EventLog.Add(Events, "AppMetrica", message, parameters);
    }
}
