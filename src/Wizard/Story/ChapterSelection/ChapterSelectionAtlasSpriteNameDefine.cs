/*
 * Names of the chapter selection atlas's sprites. The chapter icon and the connection line each
 * have a normal and a locked form.
 */
namespace Wizard.Story.ChapterSelection
{
	/// <summary>Sprite names of the flow chart's atlas.</summary>
	public static class ChapterSelectionAtlasSpriteNameDefine
	{
		public const string CHAPTER_ICON = "chapter_icon";
		public const string LOCKED_CHAPTER_ICON = "chapter_icon_locked";
		public const string CONNECTION_LINE = "connection_line";
		public const string LOCKED_CONNECTION_LINE = "connection_line_locked";
	}
}
