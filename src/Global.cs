/// <summary>Values shared across the game.</summary>
public static class Global
{
	/// <summary>Text languages; the saved LANG_SETTING holds one of these names.</summary>
	public enum LANG_TYPE
	{
		Jpn,
		Chs,
		Cht,
		Eng,
		Kor,
	}
}
