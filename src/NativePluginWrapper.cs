/// <summary>The game's calls into the device's native side.</summary>
public static class NativePluginWrapper
{
	public static void SetStringToClipboard(string text)
	{
		NGUITools.clipboard = text;
	}
}
