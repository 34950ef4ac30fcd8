// Stand-in for the game's user-data server: what would be sent is kept in SaveUserData.Sent; nothing leaves the process.
using System;
using System.Collections.Generic;

public class UnityUserData
{
    public string uid;
    public string pushToken;

    public UnityUserData(string uid, string pushToken)
    {
        this.uid = uid;
        this.pushToken = pushToken;
    }
}

public static class SaveUserData
{
    public static readonly List<UnityUserData> Sent = new List<UnityUserData>();

    static SaveUserData()
    {
        UnityEngine.Host.Resetting += Sent.Clear;
    }

    public static void SendToServer(UnityUserData data)
    {
        Sent.Add(data);
        Console.WriteLine("[SaveUserData] uid=" + data.uid + " pushToken=" + data.pushToken);
    }
}
