/// <summary>Enumerations the UI shares.</summary>
public static class UIEnums
{
	/// <summary>The home screen's menu pages, by index.</summary>
	public enum MyPageMenu
	{
		Main,
		Mode,
	}
}
