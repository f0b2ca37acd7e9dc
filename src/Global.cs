/// <summary>Values shared across the game.</summary>
public static class Global
{
	/// <summary>The background picture of each class, by class id - 1.</summary>
	public static readonly string[] ClassBgImageNames = { "bg_elf", "bg_royal", "bg_witch", "bg_dragon", "bg_necro", "bg_vampire", "bg_bishop", "bg_nemesis" };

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
