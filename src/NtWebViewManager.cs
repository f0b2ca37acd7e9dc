/// <summary>The in-game web view; created once when the SDK starts.</summary>
public class NtWebViewManager
{
	private static NtWebViewManager s_Instance;

	public static NtWebViewManager GetInstance()
	{
		if (s_Instance == null) {
			s_Instance = new NtWebViewManager();
		}
		return s_Instance;
	}
}
