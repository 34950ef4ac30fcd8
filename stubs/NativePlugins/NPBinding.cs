// Stand-in for VoxelBusters NativePlugins NPBinding: one stand-in service of each kind, made anew on Host.Resetting.
using VoxelBusters.NativePlugins;

public static class NPBinding
{
    public static Billing Billing { get; private set; }
    public static NotificationService NotificationService { get; private set; }
    public static Sharing Sharing { get; private set; }
    public static MediaLibraryService MediaLibrary { get; private set; }
    public static NetworkConnectivity NetworkConnectivity { get; private set; }
    public static UI UI { get; private set; }

    static NPBinding()
    {
        Create();
        UnityEngine.Host.Resetting += Create;
    }

    static void Create()
    {
        Billing = new Billing();
        NotificationService = new NotificationService();
        Sharing = new Sharing();
        MediaLibrary = new MediaLibraryService();
        NetworkConnectivity = new NetworkConnectivity();
        UI = new UI();
    }
}
