// Stand-in for Yandex AppMetrica: events are printed, nothing is sent.
using System.Collections;
using StandIns;

public interface IYandexAppMetrica
{
    void ReportEvent(string message);
    void ReportEvent(string message, Hashtable parameters);
}

public class AppMetrica : IYandexAppMetrica
{
    static readonly AppMetrica instance = new AppMetrica();

    public static IYandexAppMetrica Instance { get { return instance; } }

    /// <summary>
    /// Only prints the event, unlike the real AppMetrica plugin, which reports it to its service.
    /// </summary>
    public void ReportEvent(string message)
    {
        EventLog.Print("AppMetrica", message, null);
    }

    public void ReportEvent(string message, Hashtable parameters)
    {
        EventLog.Print("AppMetrica", message, parameters);
    }
}
