// Stand-in for the OneSignal push SDK: Init does nothing, the ids answer on the next frame; nothing is registered anywhere.
using StandIns;

public static class OneSignal
{
    public delegate void IdsAvailableCallback(string playerID, string pushToken);

    public const string UserId = "stand-in-onesignal-user";
    public const string PushToken = "stand-in-push-token";

    public static void Init(string appId)
    {
    }

    public static void Init(string appId, string googleProjectNumber)
    {
    }

    public static void GetIdsAvailable(IdsAvailableCallback callback)
    {
        NextFrame.Run(() => callback(UserId, PushToken));
    }
}
