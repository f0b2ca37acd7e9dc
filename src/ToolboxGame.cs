/// <summary>Registry of the game scene's managers.</summary>
public static class ToolboxGame
{
	public static GameMgr GameManager { get; set; }

	public static UIManager UIManager { get; set; }

	/// <summary>The real-time battle connection while a battle is online; null otherwise.</summary>
	public static RealTimeNetworkAgent RealTimeNetworkAgent { get; set; }

	/// <summary>True when the internal test build reads resources from local files.</summary>
	public static bool isLoadFromLocal;
}
