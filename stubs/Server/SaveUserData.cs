// Stand-in for the game's user-data server: what would be sent is printed; nothing leaves the process.
using System;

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
    public static void SendToServer(UnityUserData data)
    {
        Console.WriteLine("[SaveUserData] uid=" + data.uid + " pushToken=" + data.pushToken);
    }
}
