// Stand-in for the game's prefab assets (not the real prefabs): the debug tools'.
public static partial class GamePrefabs
{
    static void RegisterUtils()
    {
        // The real-time network's log viewer (NetworkLogViewer.Toggle).
        Prefab<NetworkLogViewer>("_Debug/Network/Prefab/NetworkLogViewer");
    }
}
