// Stand-in for plug-in namespaces the game imports but whose types it never uses (Spine, Dynamic Shadow Projector, GameAnalytics, Anti-Cheat storage, VoxelBusters utility): each only has to exist.
namespace Spine.Unity { public static class SpineUnityNamespace { } }
namespace DynamicShadowProjector { public static class DynamicShadowProjectorNamespace { } }
namespace GameAnalyticsSDK { public static class GameAnalyticsSDKNamespace { } }
namespace CodeStage.AntiCheat.Storage { public static class AntiCheatStorageNamespace { } }
namespace VoxelBusters.NativePlugins.Utility { public static class NativePluginsUtilityNamespace { } }
