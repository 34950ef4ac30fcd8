// Stand-in for the OneSignal push SDK: Init is kept, the ids answer on the next frame; nothing is registered anywhere.
using StandIns;

public static class OneSignal
{
    public delegate void IdsAvailableCallback(string playerID, string pushToken);

    public const string UserId = "stand-in-onesignal-user";
    public const string PushToken = "stand-in-push-token";

    public static string AppId, GoogleProjectNumber;

    static OneSignal()
    {
        UnityEngine.Host.Resetting += () => AppId = GoogleProjectNumber = null;
    }

    public static void Init(string appId)
    {
        AppId = appId;
    }

    public static void Init(string appId, string googleProjectNumber)
    {
        AppId = appId;
        GoogleProjectNumber = googleProjectNumber;
    }

    public static void GetIdsAvailable(IdsAvailableCallback callback)
    {
        NextFrame.Run(() => callback(UserId, PushToken));
    }
}
